/*
 * Prints a blank answer grid for a quiz through the public PrintDocument pd. A caller sets
 * QuestionsInQuiz, QuizTitle and ShouldPrintFaaNum and then starts printing on pd. pdBeginPrint
 * creates the fonts, records the time and rebuilds QuestionsToPrint. pdPrintPage runs once per
 * page and resumes at CurrentQuestionIndex, and pdEndPrint disposes the fonts. Each question
 * becomes one row of boxes holding its quiz number, an optional second number and three empty
 * answer boxes; rows fill a column, then further columns to the right, before a new page starts.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Drawing;

namespace obvalor
{
	public class AnswerSheetPrinter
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
/// The field is public so callers can choose a printer, show a preview or start the job; the
/// handlers attached in the constructor do all the drawing.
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
		public AnswerSheetPrinter()
		{
			QuestionsToPrint = new ArrayList();
			
			pd.PrintPage += new PrintPageEventHandler(pdPrintPage);
			pd.BeginPrint += new PrintEventHandler(pdBeginPrint);
			pd.EndPrint += new PrintEventHandler(pdEndPrint);
			// Margins are in hundredths of an inch, so the top and bottom margins are half an
			// inch; left and right keep the document defaults.
			pd.DefaultPageSettings.Margins.Top = 50;
			pd.DefaultPageSettings.Margins.Bottom = 50;
		}

		// EVENT HANDLER ----------------------------------------------------
		private void pdBeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// Fonts live for one job only: they are created here and disposed in pdEndPrint, so
			// pdPrintPage can only run between those two events.
			questionFont = new Font("Arial",12);
			titleFont = new Font("Arial", 14, FontStyle.Bold);
			// The time is taken once per job, so every page footer shows the same date and time.
			timeStamp = System.DateTime.Now;
			
			//--- do the conversion
			//converts QuestionsInQuiz to questionsToPrint, anew for each job
			if (QuestionsInQuiz != null)
			{
				// When QuestionsInQuiz is null the list is not cleared, and whatever was assigned
				// to QuestionsToPrint directly is printed instead. Every element must be a
				// PWQuestion, or the cast throws.
				QuestionsToPrint.Clear();
				for (int i = 0; i < QuestionsInQuiz.Count; i++)
				{
					PWQuestion pwq = (PWQuestion)QuestionsInQuiz[i];
					PrintablePWQuestion ppwq = new PrintablePWQuestion();
					ppwq.Question = pwq.Question;
					ppwq.QuizQNum = pwq.Quizqnum;
					// Asaqnum is copied into FaaQnum, which is the value the second box shows.
					ppwq.FaaQnum = pwq.Asaqnum;
					ppwq.AnswerA = pwq.AnswerA;
					ppwq.AnswerB = pwq.AnswerB;
					ppwq.AnswerC = pwq.AnswerC;
					ppwq.CorrectChoice = pwq.CorrectChoice;

					QuestionsToPrint.Add(ppwq);
				}
			}
			// Resetting both counters lets the same object print again from the first question,
			// with the name line restored.
			CurrentQuestionIndex = 0;
			pagesPrinted = 0;
		}

		// EVENT HANDLER ----------------------------------------------------
		private void pdPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
  			int		myLeft = e.MarginBounds.Left;
			int		myTop = e.MarginBounds.Top;
			int		myBottom = e.MarginBounds.Bottom;
			int		myHeight = e.MarginBounds.Height;
			int		myWidth = e.MarginBounds.Width;
			int		columnNumberWidth;
			int		faaQNumColumnWidth;
			int		answerLetterColumnWidth;
			int		spacerColumnWidth;
			int		totalRectangleWidth;
			int		heightOfRectangleRow;
			int		columnLeft;
			int		yAxisLocation;
			int		temp;
			PrintablePWQuestion ppwq = null;

			//compute the widths
			columnNumberWidth =	PrintUtils.WidthOfString("XXXX", myWidth, questionFont, e.Graphics);
			// Box widths are the measured widths of sample strings in the question font: four
			// characters for the quiz number, five for the second number and one for each answer
			// box. A row is the sum of all five boxes, for example 40+50+10+10+10 = 120 units.
			faaQNumColumnWidth	= PrintUtils.WidthOfString("XXXXX", myWidth, questionFont, e.Graphics);
			answerLetterColumnWidth	= PrintUtils.WidthOfString("X", myWidth, questionFont, e.Graphics);
			spacerColumnWidth = answerLetterColumnWidth;
			totalRectangleWidth = columnNumberWidth + faaQNumColumnWidth + answerLetterColumnWidth + spacerColumnWidth + answerLetterColumnWidth;
			// The row height is one line of the question font, so every question takes exactly one
			// line.
			heightOfRectangleRow = (int)questionFont.GetHeight();

			// The title appears on every page, and the name line only while pagesPrinted is still
			// 0; each of them is followed by 20 units of space.
			temp = PrintUtils.DrawStringWithWidth(myLeft, myTop, QuizTitle, myWidth, titleFont, e.Graphics);
			myTop += temp + 20;
			if (pagesPrinted == 0)
			{
				string str = "Name:______________________________________________";
				
				temp = PrintUtils.DrawStringWithWidth(myLeft, myTop, str, myWidth, questionFont, e.Graphics);
				myTop += temp + 20;
			}

			// The grid's starting height is kept so that each new column restarts just under the
			// header.
			yAxisLocation = myTop;
			//print until you are out of space
			int numberOfColumnsThatFit = (myWidth + 10) / (totalRectangleWidth + 10);
			// n columns with 10-unit gaps need n*W + (n-1)*10 units, so n = (width + 10) / (W +
			// 10). With a width of 650 and W of 120 that is 660 / 130 = 5. numColumnsToCreate is
			// then the highest column index, 4.
			int columnsPrintedSoFar = 0;
			int numColumnsToCreate = numberOfColumnsThatFit - 1;
			while (CurrentQuestionIndex < QuestionsToPrint.Count)
			{
				// A row that would reach the footer band, one title-font height above the bottom
				// margin, moves to the next column. Once the last column is full the loop breaks,
				// and CurrentQuestionIndex stays on the unprinted question for the next page.
				ppwq = (PrintablePWQuestion)QuestionsToPrint[CurrentQuestionIndex];
				//--- horizontal loop?
				if (myTop + heightOfRectangleRow >=  myBottom - (int)titleFont.GetHeight())
				{
					//--- more on this page?
					if (columnsPrintedSoFar >= numColumnsToCreate)
					{
						break;
					}
					else
					{
						columnsPrintedSoFar++;
						// The next column restarts at the grid top, not at the page top, so it
						// stays clear of the title and name lines.
						myTop = yAxisLocation;
					}
				}
				// Column x is the column index times the row width plus 10 per gap, so column 2
				// with W of 120 starts at left + 240 + 20.
				columnLeft = myLeft + (totalRectangleWidth * columnsPrintedSoFar);
				columnLeft += 10 * columnsPrintedSoFar;

				//print first column
				e.Graphics.DrawRectangle(Pens.Black, columnLeft, myTop, columnNumberWidth, heightOfRectangleRow);
				e.Graphics.DrawString(ppwq.QuizQNum.ToString(), questionFont, Brushes.Black, new PointF(columnLeft, myTop));
				columnLeft += columnNumberWidth;
				//print second column
				e.Graphics.DrawRectangle(Pens.Black, columnLeft, myTop, faaQNumColumnWidth, heightOfRectangleRow);
				// The second box is always outlined, but its number is written only when
				// ShouldPrintFaaNum is set.
				if (ShouldPrintFaaNum)
				{
					e.Graphics.DrawString(ppwq.FaaQnum, questionFont, Brushes.Black, new PointF(columnLeft, myTop));
				}
				// The three answer boxes that follow are outlined with no text. The middle one
				// uses spacerColumnWidth, which equals the letter width, so all three are the same
				// size.
				columnLeft += faaQNumColumnWidth;

				//print A
				e.Graphics.DrawRectangle(Pens.Black, columnLeft, myTop, answerLetterColumnWidth, heightOfRectangleRow);
				columnLeft += answerLetterColumnWidth;
				//print B
				e.Graphics.DrawRectangle(Pens.Black, columnLeft, myTop, spacerColumnWidth, heightOfRectangleRow);
				columnLeft += spacerColumnWidth;
				//print C
				e.Graphics.DrawRectangle(Pens.Black, columnLeft, myTop, answerLetterColumnWidth, heightOfRectangleRow);

				myTop += heightOfRectangleRow;
				// Advancing the shared index marks this question as printed, and the next page
				// event continues from here.
				CurrentQuestionIndex++;
			}

			//Draw the page number
			pagesPrinted++;
			// The footer shows the count after the increment, so the first page reads Page 1.
			DrawPageFooter(myWidth, e);

			//--- Print the next page?
			if (CurrentQuestionIndex >= QuestionsToPrint.Count)
			{
				// pagesPrinted is reset here as well as in pdBeginPrint, so it is 0 between jobs.
				e.HasMorePages = false;
				pagesPrinted = 0;
			}
			else
			{
				// The print system calls pdPrintPage again, which resumes at CurrentQuestionIndex
				// with a fresh header.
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
			// The date and time sit at the left and "Page n" is right-aligned, both ending at the
			// bottom margin in the bold title font. The grid stops one title-font height above the
			// margin to leave room for them.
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
			// Outlines the rectangle with a one-unit pen in the given color, in the page's
			// coordinate units.
			graphics.DrawRectangle(new Pen(color, 1), x, y, width, height);
		}
	}
	}
