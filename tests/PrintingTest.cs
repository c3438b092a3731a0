using System;
using System.Collections;
using System.Drawing.Printing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for printing. Each document is previewed and printed from its window; the
	/// stand-in printer (stubs/printer.sh) must be set up, or every printer class throws.
	/// </summary>
	[TestFixture]
	public class PrintingTest
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		private static void Click(Form window, string handler)
		{
			window.GetType().GetMethod(handler, Private).Invoke(window, new object[] { null, EventArgs.Empty });
		}

		/// <summary>
		/// Clicks a Preview button, takes the document from the preview dialog it opens and closes
		/// that, then draws the document again as the preview does and returns its pages.
		/// </summary>
		private static PreviewPageInfo[] PreviewPages(Form window, string handler)
		{
			PrintDocument previewed = null;
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form form in new ArrayList(Application.OpenForms))
				{
					if (form is PrintPreviewDialog)
					{
						previewed = ((PrintPreviewDialog)form).Document;
						form.Close();
					}
				}
			};
			timer.Start();
			Click(window, handler);
			timer.Stop();
			PreviewPrintController controller = new PreviewPrintController();
			previewed.PrintController = controller;
			previewed.Print();
			return controller.GetPreviewPageInfo();
		}

		/// <summary>
		/// Clicks a Print button and confirms the print dialog; only that dialog may open, no
		/// "Print error" message.
		/// </summary>
		private static void AssertPrints(Form window, string handler)
		{
			DialogAnswerer answerer = DialogAnswerer.Run(DialogResult.OK, delegate { Click(window, handler); });
			Assert.AreEqual(new string[] { "Print" }, answerer.Captions.ToArray(), handler);
		}

		/// <summary>
		/// Draws a printer's document as the preview does and returns its page count, stopping at
		/// 20 pages.
		/// </summary>
		private static int PageCount(PrintDocument document)
		{
			int pages = 0;
			document.PrintPage += delegate(object sender, PrintPageEventArgs e)
			{
				pages++;
				e.HasMorePages = e.HasMorePages && pages < 20;
			};
			document.PrintController = new PreviewPrintController();
			document.Print();
			return pages;
		}

		/// <summary>
		/// Opens the quiz printer on the 12-question demo test, as the stored quizzes window does.
		/// </summary>
		private static QuizPrinterForm OpenQuizPrinter()
		{
			ObvalorQuiz drawn = ObvalorInfoManager.SharedInstance().QuizWithName("Weather Basics Test");
			drawn.UserDefinedName = "Printing test";
			drawn.InitializeForQuizSession();
			QuizPrinterForm form = new QuizPrinterForm();
			form.QuizToPrint = ObvalorQuiz.QuizFromQuizDescriptorXML(drawn.QuizDescriptorXML());
			form.MdiParent = AppController.SharedInstance();
			form.Show();
			return form;
		}

		[Test]
		public void testQuiz()
		{
			QuizPrinterForm form = OpenQuizPrinter();
			PreviewPageInfo[] pages = PreviewPages(form, "btnPrintPreviewQuiz_Click");
			Assert.AreEqual(2, pages.Length);
			AssertPrints(form, "btnPrintQuiz_Click");
			form.Close();
		}

		[Test]
		public void testAnswerSheet()
		{
			QuizPrinterForm form = OpenQuizPrinter();
			PreviewPageInfo[] pages = PreviewPages(form, "btnPrintPreviewAnswerSheet_Click");
			Assert.AreEqual(1, pages.Length);
			AssertPrints(form, "btnPrintAnswerSheet_Click");
			// The same printer then prints the 12-question quiz after a 600-question one.
			AnswerSheetPrinter printer = new AnswerSheetPrinter();
			printer.QuestionsInQuiz = ArrayList.Repeat(form.QuizToPrint.QuestionsUsed[0], 600);
			Assert.Greater(PageCount(printer.pd), 1);
			printer.QuestionsInQuiz = form.QuizToPrint.QuestionsUsed;
			Assert.AreEqual(1, PageCount(printer.pd));
			form.Close();
		}

		[Test]
		public void testMasterKey()
		{
			QuizPrinterForm form = OpenQuizPrinter();
			PreviewPageInfo[] pages = PreviewPages(form, "btnPrintPreviewInstructorMasterKey_Click");
			Assert.AreEqual(1, pages.Length);
			AssertPrints(form, "btnPrintInstructorMasterKey_Click");
			form.Close();
		}

		[Test]
		public void testInstructorKey()
		{
			QuizPrinterForm form = OpenQuizPrinter();
			PreviewPageInfo[] pages = PreviewPages(form, "btnPreviewInstructorKey_Click");
			Assert.AreEqual(2, pages.Length);
			AssertPrints(form, "btnPrintInstructorKey_Click");
			form.Close();
		}

		/// <summary>
		/// A question taller than a page goes alone on the second page of the quiz and of the
		/// instructor key, after the title and name line, and the job ends there.
		/// </summary>
		[Test]
		public void testQuestionTallerThanPage()
		{
			QuizPrinterForm form = OpenQuizPrinter();
			PWQuestion question = (PWQuestion)form.QuizToPrint.QuestionsUsed[0];
			question.Question = new StringBuilder().Insert(0, question.Question + " ", 150).ToString();
			ArrayList questions = new ArrayList();
			questions.Add(question);
			QuizPrinter quizPrinter = new QuizPrinter();
			quizPrinter.QuestionsInQuiz = questions;
			Assert.AreEqual(2, PageCount(quizPrinter.pd));
			InstructorKeyPrinter keyPrinter = new InstructorKeyPrinter();
			keyPrinter.QuestionsInQuiz = questions;
			Assert.AreEqual(2, PageCount(keyPrinter.pd));
			form.Close();
		}

		/// <summary>
		/// Takes and submits the demo test; File > Print Performance Chart prints its chart from
		/// the graded test window, and from the performance history with that test selected, as
		/// the history's own Preview and Print buttons do.
		/// </summary>
		[Test]
		public void testPerformanceChart()
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			Click(ChooseQuizForm.SharedInstance(), "buttonTakeTest_Click");
			QuizForm quizForm = (QuizForm)appController.ActiveMdiChild;
			ObvalorQuiz quiz = quizForm.CurrentQuiz;
			DialogAnswerer.Run(DialogResult.OK, delegate { Click(quizForm, "btnFinish_Click"); });
			Assert.IsInstanceOf(typeof(GradedQuizForm), appController.ActiveMdiChild);
			AssertPrints(appController, "miPrint_Click");
			appController.ActiveMdiChild.Close();

			Click(appController, "miPerformanceHistory_Click");
			PerformanceHistoryForm history = (PerformanceHistoryForm)appController.ActiveMdiChild;
			ArrayList items = (ArrayList)typeof(PerformanceHistoryForm).GetField("gradedQuizListBoxItems", Private).GetValue(history);
			ListBox list = (ListBox)typeof(PerformanceHistoryForm).GetField("lbGradedQuizzes", Private).GetValue(history);
			for (int i = 0; i < items.Count; i++)
			{
				if (((QuizInfoObject)items[i]).UniqueID == quiz.UniqueID)
				{
					list.SelectedIndex = i;
				}
			}
			Assert.AreEqual(1, PreviewPages(history, "btnPreview_Click").Length);
			AssertPrints(history, "btnPrintPerformanceChart_Click");
			AssertPrints(appController, "miPrint_Click");
			history.Close();
			GradedQuizzesDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(quiz.UniqueID);
		}
	}
}
