/*
 * Prints the instructor key as full question text, one question after another down the page,
 * through the public PrintDocument pd. pdBeginPrint builds a PrintablePWQuestionWithExplanation
 * from each PWQuestion, carrying the explanation, the correct choice and the ShouldPrintFaaNum
 * setting. pdPrintPage measures each question before drawing it and starts a new page when the
 * question would not fit. pdEndPrint disposes the fonts. CurrentQuestionIndex and pagesPrinted
 * carry the position from one page event to the next.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Drawing;

namespace obvalor
{
	public class InstructorKeyPrinter
	{

/*		Members
*/
		private Font	questionFont;
		private Font	titleFont;
		private int		pagesPrinted;
		private DateTime timeStamp;
		private ArrayList questionsInQuiz;
		private ArrayList questionsToPrint;
		private int currentQuestionIndex;
		private string quizTitle;
		private bool shouldPrintFaaNum;
/// <summary>
/// Callers start, preview or configure the job through this document; the constructor wires its
/// events to the handlers below.
/// </summary>
public System.Drawing.Printing.PrintDocument pd = new PrintDocument();
/*		Properties
*/
		public ArrayList QuestionsInQuiz
		{
			get { return questionsInQuiz; }
			set { questionsInQuiz = value; }
		}
		public ArrayList QuestionsToPrint
		{
			get { return questionsToPrint; }
			set { questionsToPrint = value; }
		}
		public int CurrentQuestionIndex
		{
			get { return currentQuestionIndex; }
			set { currentQuestionIndex = value; }
		}
		public string QuizTitle
		{
			get { return quizTitle; }
			set { quizTitle = value; }
		}
		public bool ShouldPrintFaaNum
		{
			get { return shouldPrintFaaNum; }
			set { shouldPrintFaaNum = value; }
		}
/*		Constructor
*/
		public InstructorKeyPrinter()
		{
			QuestionsToPrint = new ArrayList();
			pd.PrintPage += new PrintPageEventHandler(pdPrintPage);
			pd.BeginPrint += new PrintEventHandler(pdBeginPrint);
			pd.EndPrint += new PrintEventHandler(pdEndPrint);
			pd.DefaultPageSettings.Margins.Top = 50;
			pd.DefaultPageSettings.Margins.Bottom = 50;
		}

		// EVENT HANDLER ----------------------------------------------------
		private void pdBeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// Both fonts are created per job and disposed in pdEndPrint, and the page handler uses
			// both of them.
			questionFont = new Font("Arial",12);
			titleFont = new Font("Arial", 14, FontStyle.Bold);
			// Taken once, so all footers of a job show the same time.
			timeStamp = System.DateTime.Now;
			
			//converts QuestionsInQuiz to questionsToPrint, anew for each job
			if (QuestionsInQuiz != null)
			{
				// The list is rebuilt only when QuestionsInQuiz is set; each element must be a
				// PWQuestion.
				QuestionsToPrint.Clear();
				for (int i = 0; i < QuestionsInQuiz.Count; i++)
				{
					PWQuestion pwq = (PWQuestion)QuestionsInQuiz[i];
					PrintablePWQuestionWithExplanation ppwq = new PrintablePWQuestionWithExplanation();
					ppwq.Question = pwq.Question;
					ppwq.QuizQNum = pwq.Quizqnum;
					ppwq.FaaQnum = pwq.Asaqnum;
					ppwq.AnswerA = pwq.AnswerA;
					ppwq.AnswerB = pwq.AnswerB;
					ppwq.AnswerC = pwq.AnswerC;
					ppwq.Explanation = pwq.Explanation;
					ppwq.CorrectChoice = pwq.CorrectChoice;
					// The flag is copied into each question at conversion time, so changing
					// ShouldPrintFaaNum after the job begins does not affect it.
					ppwq.ShouldPrintFaaNumber = this.ShouldPrintFaaNum;

					QuestionsToPrint.Add(ppwq);
				}
			}
			// Both counters restart, so every job begins at the first question with the name line.
			CurrentQuestionIndex = 0;
			pagesPrinted = 0;
		}

		// EVENT HANDLER ----------------------------------------------------
		private void pdPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
  			int		myLeft = e.MarginBounds.Left;
			int		myTop = e.MarginBounds.Top;
			// myBottom is the running y position of the next item, starting at the top margin.
			// totalHeightOnPageUsed tracks the same distance for the fit test.
			int		myBottom = myTop;
			int		totalHeightOnPageUsed = 0;

			// The same 20-unit gap follows the title, the name line and every question.
			int		spaceBetweenQuestions = 20;
			int		myHeight = e.MarginBounds.Height;
			int		myWidth = e.MarginBounds.Width;
			PrintablePWQuestionWithExplanation ppwq = null;

			int temp = 0;
			temp = PrintUtils.DrawStringWithWidth(myLeft, myTop, quizTitle, myWidth, titleFont, e.Graphics);
			myBottom += temp + spaceBetweenQuestions;
			totalHeightOnPageUsed += temp + spaceBetweenQuestions;
			// The name line appears on the first page only.
			if (pagesPrinted == 0)
			{
				string name = "Name: Instructor Key";
				temp = PrintUtils.DrawStringWithWidth(myLeft, myBottom, name, myWidth, questionFont, e.Graphics);
				myBottom += temp + spaceBetweenQuestions;
				totalHeightOnPageUsed += temp + spaceBetweenQuestions;
			}

			// The index of the question that opened this page lets the fit test tell whether
			// anything has been drawn yet.
			int		firstQuestionOnPage = CurrentQuestionIndex;
			while (CurrentQuestionIndex < QuestionsToPrint.Count)
			{
				ppwq = (PrintablePWQuestionWithExplanation)QuestionsToPrint[CurrentQuestionIndex];
				// The height is measured with the same width, font and graphics that Draw receives
				// below.
				int heightOfQuestion = ppwq.HeightOfQuestionWithPrintAreaWidth_Font_graphicsContext(myWidth, questionFont, e.Graphics);
				// The loop stops when the question would cross into the footer band. On later
				// pages the first question is drawn even if it is too tall, so an oversized
				// question cannot produce endless empty pages. Example: a height of 1000, a title
				// font of 22 and 600 units used mean that a 400-high question gives 1000 > 978 and
				// moves to the next page.
				if (totalHeightOnPageUsed + heightOfQuestion > myHeight - titleFont.GetHeight() && (CurrentQuestionIndex > firstQuestionOnPage || pagesPrinted == 0))
				{
					break;
				}
				else
				{
					ppwq.Draw(myLeft, myBottom, myWidth, questionFont, e.Graphics);
					// The cursor and the used height both grow by the question plus its gap, so
					// they stay in step.
					myBottom += heightOfQuestion + spaceBetweenQuestions;
					totalHeightOnPageUsed += heightOfQuestion + spaceBetweenQuestions;
					CurrentQuestionIndex++;
				}
			}

			// Counted before the footer is drawn, so the first page reads Page 1.
			pagesPrinted++;
			DrawPageFooter(myWidth, e);

			//Should you print the next page?
			if (CurrentQuestionIndex >= QuestionsToPrint.Count)
			{
				e.HasMorePages = false;
				pagesPrinted = 0;	// reset in preperation for the next time this print job is run
			}
			else
			{
				e.HasMorePages = true;
			}

		}

		// EVENT HANDLER ----------------------------------------------------
		private void pdEndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			questionFont.Dispose();
			titleFont.Dispose();
		}
		//----------------------------------------------------------------------------------------
		private void DrawPageFooter(int printableAreaWidth, System.Drawing.Printing.PrintPageEventArgs e)
		{
			int height;
			// The date and time go at the left and the page number is right-aligned, both at the
			// bottom margin. The fit test reserves one title-font height for them.
			string dateTime = timeStamp.ToShortDateString() + " " + timeStamp.ToShortTimeString();
			height = PrintUtils.HeightOfString(dateTime, printableAreaWidth, titleFont, e.Graphics);
			PrintUtils.DrawStringWithWidth(e.MarginBounds.Left, e.MarginBounds.Bottom - height, dateTime, printableAreaWidth, titleFont, e.Graphics);

			string pageNum = "Page " + pagesPrinted.ToString();
			int width = PrintUtils.WidthOfString(pageNum, printableAreaWidth, titleFont, e.Graphics);
			PrintUtils.DrawStringWithWidth(e.MarginBounds.Right - width, e.MarginBounds.Bottom - height, pageNum, printableAreaWidth, titleFont, e.Graphics);
		}

		//----------------------------------------------------------------------------------------
		private void DrawLayoutRectangle(int x, int y, int width, int height, Color color, Graphics graphics)
		{
			// Outlines the rectangle with a one-unit pen in the given color.
			graphics.DrawRectangle(new Pen(color, 1), x, y, width, height);
		}
	}
	}
