/*
 * Holds one three-choice quiz question together with the user's state on it: answer, annotation,
 * mark code and eliminated choices. Explanation is built on each read from a common part plus
 * per-choice parts. ShuffleStems picks a permutation, and ShuffleStemsWithShuffleOrder moves
 * answers and per-choice explanations together, remaps CorrectChoice and records the order it
 * applied. Mark and Unmark write status codes that depend on whether userAnswer is empty, and
 * userAnswerIsMarked reads those codes back.
 */
using System;
using System.Collections;
using System.Text;

namespace obvalor
{
	[Serializable]
	public class PWQuestion
	{
		private int recordNumber;
		private int quizqnum;
		private string asaqnum;
		private string smkc;
		private string asachapter;
		private string category;
		private string faa_figure;
		private string question;
		private string answerA;
		private string answerB;
		private string answerC;
		private string explanation;
		private string explanationCommonToAllAnswerStems;
		private string explanationA;
		private string explanationB;
		private string explanationC;
		private string explanationFigure;
		/// <summary>
		/// Expected to be "A", "B", "C" or "X". "X" makes userAnswerIsCorrect return true for any
		/// answer, and shuffling leaves it unchanged.
		/// </summary>
		private string correctChoice;
		private string reference;
		/// <summary>
		/// Mark and Unmark write only the codes 0 to 3, whose meanings are given by the
		/// CONSTQUESTION constants.
		/// </summary>
		private int markedStatus;
		private string userAnswer;
		private string userAnnotation;
		private string sourceDatabaseFileName;
		private string topicnumber;
		/// <summary>
		/// ShuffleStemsWithShuffleOrder does not move these flags or userAnswer, so after a shuffle
		/// they refer to the new letter positions.
		/// </summary>
		private bool answerChoiceAHasBeenEliminated = false;
		private bool answerChoiceBHasBeenEliminated = false;
		private bool answerChoiceCHasBeenEliminated = false;
		/// <summary>
		/// A three-digit string such as "231", in which position i holds the original choice number
		/// (1 = A) now shown at letter i.
		/// </summary>
		private string shuffleOrder;

		public int RecordNumber
		{
			get { return recordNumber; }
			set { recordNumber = value; }
		}
		
		public string SourceDatabaseFileName
		{
			get { return sourceDatabaseFileName; }
			set { sourceDatabaseFileName=value; }
		}	
		
		/// <summary>
		/// For example, Quizqnum 17 gives "Question 17".
		/// </summary>
		public string QuestionNumberString
		{
			get { return "Question " + Quizqnum; }
		}
		
		public int Quizqnum
		{
			get { return quizqnum; }
			set { quizqnum = value; }
		}
		
		public string Asaqnum
		{
			get { return asaqnum; }
			set { asaqnum = value; }
		}
		
		public string Smkc
		{
			get { return smkc; }
			set { smkc = value; }
		}
		
		public string Asachapter
		{
			get { return asachapter; }
			set { asachapter = value; }
		}	
		
		public string Topicnumber
		{
			get {return topicnumber;}
			set {topicnumber = value;}
		}	
		
		public string Category
		{
			get { return category; }
			set { category = value; }
		}
		
		public string Faa_figure
		{
			get { return faa_figure; }
			set { faa_figure = value; }
		}
		
		public string Question
		{
			get	{ return question; }
			set { question = value; }
		}
		
		public string AnswerA
		{
			get { return answerA; }
			set { answerA = value; }
		}
		
		public string AnswerB
		{
			get { return answerB; }
			set { answerB = value; }
		}
		
		public string AnswerC
		{
			get { return answerC; }
			set { answerC = value; }
		}
		
		public string ExplanationCommonToAllAnswerStems
		{
			get { return explanationCommonToAllAnswerStems; }
			set { explanationCommonToAllAnswerStems = value; }
		}
		
		public string ExplanationA
		{
			get { return explanationA; }
			set { explanationA = value; }
		}
		
		public string ExplanationB
		{
			get { return explanationB; }
			set { explanationB = value; }
		}
		
		public string ExplanationC
		{
			get { return explanationC; }
			set { explanationC = value; }
		}			
		
		public string ExplanationFigure
		{
			get { return explanationFigure; }
			set { explanationFigure = value; }
		}
		
		public string Explanation
		{
			get 
			{
				// Builds the text as the common part, a newline, then each non-empty per-choice
				// part with its letter label, each followed by a space. Common "See figure", A
				// "too low", B null and C "stalls" give "See figure", a newline, then "Answer (A)
				// too low Answer (C) stalls ".
				StringBuilder sb = new StringBuilder();
				string tempStr;
				// A null common part adds nothing, so the result then starts with the newline.
				tempStr = ExplanationCommonToAllAnswerStems;
				sb.Append(tempStr);
				sb.Append(Environment.NewLine);
				tempStr = ExplanationA;
				// Null or empty per-choice parts are skipped entirely, label included.
				if( tempStr != null && tempStr.Length > 0 )
				{
					sb.Append(string.Format("Answer (A) {0} ", tempStr));
				}
				tempStr = ExplanationB;
				if( tempStr != null && tempStr.Length > 0 )
				{
					sb.Append(string.Format("Answer (B) {0} ", tempStr));
				}
				tempStr = ExplanationC;
				if( tempStr != null && tempStr.Length > 0 )
				{
					sb.Append(string.Format("Answer (C) {0} ", tempStr));	
				}
				return sb.ToString();
			}
		}
		
		public string CorrectChoice
		{
			get { return correctChoice; }
			set { correctChoice = value; }
		}
		
		public string Reference
		{
			get { return reference; }
			set { reference = value; }
		}	
		
		public int MarkedStatus
		{
			get { return markedStatus; }
			set { markedStatus=value; }
		}
		
		public string UserAnswer
		{
			get { return userAnswer; }
			set { userAnswer = value; }
		}

		public string UserAnnotation
		{
			get { return userAnnotation; }
			set { userAnnotation = value; }
		}

		public bool AnswerChoiceAHasBeenEliminated
		{
			get { return answerChoiceAHasBeenEliminated; }
			set { answerChoiceAHasBeenEliminated = value; }
		}
		
		public bool AnswerChoiceBHasBeenEliminated
		{
			get { return answerChoiceBHasBeenEliminated; }
			set { answerChoiceBHasBeenEliminated = value; }
		}
		
		public bool AnswerChoiceCHasBeenEliminated
		{
			get { return answerChoiceCHasBeenEliminated; }
			set { answerChoiceCHasBeenEliminated = value; }
		}
		
		public string ShuffleOrder
		{
			get { return shuffleOrder; }
			set { shuffleOrder = value; }
		}	

		/// <summary>
		/// The numeric values are the codes stored in markedStatus. The first four have the values
		/// of the CONSTQUESTION constants below, which Mark, Unmark and userAnswerIsMarked use.
		/// </summary>
		public enum ObvalorAnswerStates
		{
			UnansweredStatus=0,
			UnansweredMarkedStatus=1,
			AnsweredStatus=2,
			AnsweredMarkedStatus=3,
			AnsweredCorrectlyStatus=4,
			AnsweredIncorrectlyStatus=5
		}
		
		/// <summary>
		/// These share values 0 to 3 with the first four ObvalorAnswerStates members.
		/// </summary>
		public const int CONSTQUESTIONUNDONE = 0;
		public const int CONSTQUESTIONMARKED = 1;
		public const int CONSTQUESTIONANSWERED = 2;
		public const int CONSTQUESTIONMARKEDANSWERED = 3;

		public PWQuestion()
		{
			
		}
		
		/// <summary>
		/// Sets the sixteen passed fields only. The per-choice explanations, reference, topic
		/// number, source file name and shuffle order stay null, so Explanation returns just a
		/// newline until those parts are set.
		/// </summary>
		public PWQuestion(	int recordNumber,
			int quizqnum,
			string asaqnum,
			string smkc,
			string asachapter,
			string category,
			string faa_figure,
			string question,
			string answerA,
			string answerB,
			string answerC,
			string explanation,
			string correctChoice,
			int markedStatus,
			string userAnswer,
			string userAnnotation)
		{
			this.recordNumber = recordNumber;
			this.quizqnum = quizqnum;
			this.asaqnum = asaqnum;
			this.smkc = smkc;	
			this.asachapter = asachapter;
			this.category = category;
			this.faa_figure = faa_figure;
			this.question = question;
			this.answerA = answerA;
			this.answerB = answerB;
			this.answerC = answerC;
			this.explanation = explanation;
			this.correctChoice = correctChoice;
			this.markedStatus = markedStatus;
			this.userAnswer = userAnswer;
			this.userAnnotation = userAnnotation;
		}
		
		// Copy constructor
		public PWQuestion(PWQuestion existingPWQuestion)
		{
			// Copies every field, so reshuffling the copy reassigns its own string references and
			// leaves the source question's answers and correct choice as they were.
			this.recordNumber = existingPWQuestion.recordNumber;
			this.quizqnum = existingPWQuestion.quizqnum;
			this.asaqnum= existingPWQuestion.asaqnum;
			this.smkc = existingPWQuestion.smkc;
			this.asachapter = existingPWQuestion.asachapter;
			this.category = existingPWQuestion.category;
			this.faa_figure = existingPWQuestion.faa_figure;
			this.question = existingPWQuestion.question;
			this.answerA = existingPWQuestion.answerA;
			this.answerB = existingPWQuestion.answerB;
			this.answerC = existingPWQuestion.answerC;
			this.explanation = existingPWQuestion.explanation;
			this.explanationCommonToAllAnswerStems = existingPWQuestion.explanationCommonToAllAnswerStems;
			this.explanationA = existingPWQuestion.explanationA;
			this.explanationB = existingPWQuestion.explanationB;
			this.explanationC = existingPWQuestion.explanationC;
			this.explanationFigure = existingPWQuestion.explanationFigure;
			this.correctChoice = existingPWQuestion.correctChoice;
			this.reference = existingPWQuestion.reference;
			this.markedStatus = existingPWQuestion.markedStatus;
			this.userAnswer = existingPWQuestion.userAnswer;
			this.userAnnotation = existingPWQuestion.userAnnotation;
			this.sourceDatabaseFileName = existingPWQuestion.sourceDatabaseFileName;
			this.topicnumber = existingPWQuestion.topicnumber;
			this.answerChoiceAHasBeenEliminated = existingPWQuestion.answerChoiceAHasBeenEliminated;
			this.answerChoiceBHasBeenEliminated = existingPWQuestion.answerChoiceBHasBeenEliminated;
			this.answerChoiceCHasBeenEliminated = existingPWQuestion.answerChoiceCHasBeenEliminated;
			this.shuffleOrder = existingPWQuestion.shuffleOrder;
		}	
		
		public bool userAnswerIsCorrect()
		{
			bool userAnswerIsCorrect = false;
			// The comparisons are ordinal and case-sensitive, so a userAnswer of "a" does not
			// match a correctChoice of "A".
			if( correctChoice == "X" )
			{
				userAnswerIsCorrect = true;
			}
			else if( correctChoice == userAnswer )
			{
				userAnswerIsCorrect = true;
			}
			return userAnswerIsCorrect;
		}
		
		public bool userAnswerIsMarked()
		{
			bool userAnswerIsMarked = false;
			// Codes 1 and 3 count as marked. Codes 0, 2, 4 and 5 do not.
			if( MarkedStatus == CONSTQUESTIONMARKEDANSWERED || MarkedStatus == CONSTQUESTIONMARKED )
			{
				userAnswerIsMarked = true;	
			}
			return userAnswerIsMarked;
		}
		
		public void Mark()
		{
			// Only an empty string counts as unanswered. A null userAnswer, such as after the
			// parameterless constructor, takes the answered branch and sets code 3.
			if( userAnswer == "")
			{
				markedStatus = CONSTQUESTIONMARKED;
			}
			else
			{
				markedStatus = CONSTQUESTIONMARKEDANSWERED;
			}
		}
		
		public void Unmark()
		{
			// Uses the same empty-string test as Mark, so marking and then unmarking an answered
			// question returns code 3 to code 2.
			if( userAnswer == "")
			{
				markedStatus = CONSTQUESTIONUNDONE;
			}
			else
			{
				markedStatus = CONSTQUESTIONANSWERED;
			}
		}
		
		public static string RandomShuffleOrder()
		{
			// Lists all six orderings of the digits 1 to 3. Next(6) returns 0 to 5, which selects
			// one ordering with equal chance from the shared AppController.gRand.
			ArrayList arrList = new ArrayList();
			arrList.Add("123");
			arrList.Add("132");
			arrList.Add("213");
			arrList.Add("231");
			arrList.Add("312");
			arrList.Add("321");
			int intRandomSelection = AppController.gRand.Next(arrList.Count);
			return arrList[intRandomSelection].ToString();
		}
		
		public void ShuffleStems()
		{
			// This local shadows the field. The field is updated only at the end of
			// ShuffleStemsWithShuffleOrder.
			string shuffleOrder = RandomShuffleOrder();
			ShuffleStemsWithShuffleOrder(shuffleOrder);
		}

		public void ShuffleStemsWithShuffleOrder(string shuffleOrder)
		{
			// Each character must be a digit, or int.Parse throws a FormatException. The order
			// needs exactly the digits 1, 2 and 3, each once, because fewer matching entries make
			// the indexing of element [2] below throw.
			ArrayList arrOrder = new ArrayList();
			foreach(char letter in shuffleOrder)
			{
				int intLetter = int.Parse(letter.ToString());
				arrOrder.Add(intLetter);
			}
			
			int intCorrectAnswer = 0;
			// Maps the letter to its position 1 to 3. "X" maps to 99, which matches no position,
			// and any other value leaves 0.
			if(CorrectChoice=="A")
			{
				intCorrectAnswer = 1;
			}
			if(CorrectChoice=="B")
			{
				intCorrectAnswer = 2;
			}
			if(CorrectChoice=="C")
			{
				intCorrectAnswer = 3;
			}
			if(CorrectChoice=="X")
			{
				intCorrectAnswer = 99;
			}
			
			// Shuffle the answers...
			ArrayList arrNewAnswers = new ArrayList();
			foreach(int oneval in arrOrder)
			{
				// With order "231", the new A is the old B, the new B is the old C, and the new C
				// is the old A.
				if( oneval == 1 ) { arrNewAnswers.Add(AnswerA); }
				if( oneval == 2 ) { arrNewAnswers.Add(AnswerB); }
				if( oneval == 3 ) { arrNewAnswers.Add(AnswerC); }
			}
			AnswerA = arrNewAnswers[0].ToString();
			AnswerB = arrNewAnswers[1].ToString();
			AnswerC = arrNewAnswers[2].ToString();
			
			// Shuffle the explanations...
			ArrayList arrNewExplanations = new ArrayList();
			foreach(int oneval in arrOrder)
			{
				if( oneval == 1 ) { arrNewExplanations.Add(ExplanationA); }
				if( oneval == 2 ) { arrNewExplanations.Add(ExplanationB); }
				if( oneval == 3 ) { arrNewExplanations.Add(ExplanationC); }
			}
			// The string cast keeps a null per-choice explanation as null.
			ExplanationA = (string)arrNewExplanations[0];
			ExplanationB = (string)arrNewExplanations[1];
			ExplanationC = (string)arrNewExplanations[2];

			string newCorrectChoice = "";
			// This finds the new slot that holds the old correct position. With "231" and an old
			// correct choice of "A" (1), arrOrder[2] is 1, so the new correct choice is "C".
			if( (int)arrOrder[0] == intCorrectAnswer )
			{
				newCorrectChoice = "A";	
			}
			if( (int)arrOrder[1] == intCorrectAnswer )
			{
				newCorrectChoice = "B";	
			}
			if( (int)arrOrder[2] == intCorrectAnswer )
			{
				newCorrectChoice = "C";	
			}

			// An "X" question keeps "X" because 99 matched no slot above.
			if(CorrectChoice!="X")
			{
				CorrectChoice = newCorrectChoice;
			}
			// Stores the order that was applied, not its inverse. Applying "231" a second time to
			// an already shuffled question yields the "312" arrangement of the originals rather
			// than restoring them.
			ShuffleOrder = shuffleOrder;
		}
	
		public override string ToString()
		{
			// Writes seventeen fields, one per line with "\n" endings. It includes the stored
			// explanation field but leaves out the per-choice explanations, reference, source file
			// name, elimination flags and shuffle order.
			return string.Format("recordNumber = {0}\nquizqnum = {1}\nasaqnum = {2}\nsmkc = {3}\nasachapter = {4}\ntopicnumber = {5}\ncategory = {6}\nfaa_figure = {7}\nquestion = {8}\nanswerA = {9}\nanswerB = {10}\nanswerC = {11}\nexplanation = {12}\ncorrectChoice = {13}\nmarkedStatus = {14}\nuserAnswer = {15}\nuserAnnotation = {16}\n", 
				                     recordNumber,
				                     quizqnum,
				                     asaqnum,
				                     smkc,
				                     asachapter,
				                     topicnumber,
				                     category,
				                     faa_figure,
				                     question,
				                     answerA,
				                     answerB,
				                     answerC,
				                     explanation,
				                     correctChoice,
				                     markedStatus,
				                     userAnswer,
				                     userAnnotation);
		}
	}
}
