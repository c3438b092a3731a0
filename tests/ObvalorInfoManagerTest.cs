/*
 * Each of the two demo databases must list at least one quiz. The first of them is initialised for
 * a session and must use exactly as many questions as its test map entries ask for, and that total
 * must be above zero.
 */
using System;
using System.Collections;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the shipped catalog and question bank.
	/// </summary>
	[TestFixture]
	public class ObvalorInfoManagerTest
	{
		[Test]
		public void testDemoProductTestsDrawTheQuestionsTheCatalogAsksFor()
		{
			ObvalorInfoManager infoManager = ObvalorInfoManager.SharedInstance();
			ArrayList databaseNames = infoManager.DatabaseNamesForProductName("Obvalor Demo");
			Assert.AreEqual(2, databaseNames.Count);
			foreach (string databaseName in databaseNames)
			{
				ArrayList quizNames = infoManager.QuizNamesForDatabaseIdentifier(infoManager.DatabaseIdentifierForDatabaseName(databaseName));
				Assert.IsNotEmpty(quizNames, databaseName);
				ObvalorQuiz quiz = infoManager.QuizWithName((string)quizNames[0]);
				quiz.InitializeForQuizSession();
				int asked = 0;
				foreach (TestMapEntry entry in infoManager.TestMapEntriesForQuizWithName(quiz.Name))
				{
					// Sums the requested counts; map entries asking for 5 and 4, for example,
					// would require 9 questions.
					asked += entry.NumQuestions;
				}
				Assert.Greater(asked, 0);
				Assert.AreEqual(asked, quiz.QuestionsUsed.Count, quiz.Name);
			}
		}
	}
}
