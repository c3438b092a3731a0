/*
 * Holds one question's text, numbers and three answers, and lays them out as a numbered question
 * line followed by "A- ", "B- " and "C- " lines, each wrapped to a given width.
 * HeightOfQuestionWithPrintAreaWidth_Font_graphicsContext measures the same four strings that Draw
 * draws, with the same 3-unit spacers, so a caller can check whether the block fits before drawing
 * it.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace obvalor
{
	public class PrintablePWQuestion
	{
		private string question;
		private int quizQNum;
		private string faaQnum;
		private string answerA;
		private string answerB;
		private string answerC;
		private string correctChoice;
		/// <summary>
		/// When true, the question line includes FaaQnum in parentheses, both when measured and
		/// when drawn.
		/// </summary>
		private bool shouldPrintFaaNumber;
		

		/*	Properties	*/
		public string Question
		{
			get { return question; }
			set { question = value; }
		}
		public int QuizQNum
		{
			get { return quizQNum; }
			set { quizQNum = value; }
		}
		public string FaaQnum
		{
			get { return faaQnum; }
			set { faaQnum = value; }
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
		public string CorrectChoice
		{
			get { return correctChoice; }
			set { correctChoice = value; }
		}
		public bool ShouldPrintFaaNumber
		{
			get { return shouldPrintFaaNumber; }
			set { shouldPrintFaaNumber = value; }
		}
		/// <summary>
		/// The gap in page units after the question line and after each answer line.
		/// </summary>
		private int spacerHeight = 3;
		public PrintablePWQuestion()
		{
		}
		public static int HeightOfComponentString(string theString, int printAreaWidth,
			Font font, Graphics graphics)
		{
			SizeF	s;
			// Given a width, MeasureString wraps the text, so the height grows with the number of
			// wrapped lines; the int cast drops any fraction.
			s = graphics.MeasureString(theString, font, printAreaWidth);
			return (int)s.Height;
		}
		//----------------------------------------------------------------------------------------
		public static int DrawComponentString(float x, float y, string theString,
			int printAreaWidth, Font font, Graphics graphics)
		{
			int height;
			height = HeightOfComponentString(theString, printAreaWidth, font, graphics);
			// Draws into a rectangle exactly the measured height and returns that height, so
			// callers move down by it.
			RectangleF layoutRectangle = new RectangleF(x,y, printAreaWidth, height);

			graphics.DrawString(theString, font, Brushes.Black, layoutRectangle);
			return height;
		}
		public int HeightOfQuestionWithPrintAreaWidth_Font_graphicsContext(int printAreaWidth,
			Font font, Graphics graphics)
		{
			int totalHeight = 0;
			// With the flag set, QuizQNum 12 and FaaQnum "345" give "12 (345)- text"; without it
			// the line reads "12- text".
			string faaNumText = ShouldPrintFaaNumber ?  string.Format(" ({0})", FaaQnum) : "";
			string dummyQuestionText = string.Format("{0}{1}- {2}", QuizQNum, faaNumText, Question);
			int dummyQuestionTextHeight = HeightOfComponentString(dummyQuestionText, printAreaWidth, font, graphics);
			int dummyAHeight = HeightOfComponentString("A- " + AnswerA, printAreaWidth, font, graphics);
			int dummyBHeight = HeightOfComponentString("B- " + AnswerB, printAreaWidth, font, graphics);
			int dummyCHeight = HeightOfComponentString("C- " + AnswerC, printAreaWidth, font, graphics);

			// The total is four measured heights plus three spacers, so four 20-unit lines give 80
			// + 9 = 89.
			totalHeight = dummyQuestionTextHeight + spacerHeight + dummyAHeight + spacerHeight +
				dummyBHeight + spacerHeight + dummyCHeight;

			return totalHeight;
		}
		//----------------------------------------------------------------------------------------
		public void Draw(float x, float y, int printAreaWidth, Font font, Graphics graphics)
		{
			// y advances by each drawn height plus a spacer, in the same order the height method
			// measures.
			float currentY = y;
			string faaNumText = ShouldPrintFaaNumber ?  string.Format(" ({0})", FaaQnum) : "";
			string question = string.Format("{0}{1}- {2}", QuizQNum, faaNumText, Question);
			currentY += DrawComponentString(x, currentY, question, printAreaWidth, font, graphics);
			currentY += spacerHeight;

			string str = "A- " + AnswerA;
			currentY += DrawComponentString(x, currentY, str, printAreaWidth, font, graphics);
			currentY += spacerHeight;

			str = "B- " + AnswerB;
			currentY += DrawComponentString(x, currentY, str, printAreaWidth, font, graphics);
			currentY += spacerHeight;

			str = "C- " + AnswerC;
			currentY += DrawComponentString(x, currentY, str, printAreaWidth, font, graphics);
			currentY += spacerHeight;
		}
	}
}
