using System;
using System.Drawing;

namespace obvalor
{
    /// <summary>
    /// Printable form of one quiz question that also prints its explanation; its measure and draw
    /// methods must lay out the same pieces in the same order, or page breaks stop matching what is
    /// drawn.
    /// </summary>
    public class PrintablePWQuestionWithExplanation
    {
        #region Properties
        private string question;
        /// <summary>
        /// The text of the question.
        /// </summary>
        public string Question
        {
            set { this.question = value; }
            get { return this.question; }
        }

        private int quizQNum;
        /// <summary>
        /// The question number of this question as it appears in the quiz (or test) that the student is printing.
        /// </summary>
        public int QuizQNum
        {
            set { this.quizQNum = value; }
            get { return this.quizQNum; }
        }

        private string faaQnum;
        /// <summary>
        /// The question number of this question in the FAA database.
        /// </summary>
        public string FaaQnum
        {
            set { this.faaQnum = value; }
            get { return this.faaQnum; }
        }

        private string answerA;
        /// <summary>
        /// The answer choice labeled "A".
        /// </summary>
        public string AnswerA
        {
            set { this.answerA = value; }
            get { return this.answerA; }
        }

        private string answerB;
        /// <summary>
        /// The answer choice labeled "B".
        /// </summary>
        public string AnswerB
        {
            set { this.answerB = value; }
            get { return this.answerB; }
        }

        private string answerC;
        /// <summary>
        /// The answer choice labeled "C".
        /// </summary>
        public string AnswerC
        {
            set { this.answerC = value; }
            get { return this.answerC; }
        }

        private string explanation;
        /// <summary>
        /// The explanation for the answer to this question.
        /// </summary>
        public string Explanation
        {
            set { this.explanation = value; }
            get { return this.explanation; }
        }

        /// <summary>
        /// Compared against exactly "A", "B" or "C"; any other value, such as "a" or null, prints
        /// no asterisk on any choice.
        /// </summary>
        private string correctChoice;
        /// <summary>
        /// Whether the correct choice is A, B, or C.
        /// </summary>
        public string CorrectChoice
        {
            set { this.correctChoice = value; }
            get { return this.correctChoice; }
        }

        /// <summary>
        /// When true, the FAA number is printed in parentheses after the quiz number, for example
        /// "12 (4321)- text".
        /// </summary>
        private bool shouldPrintFaaNumber;
        /// <summary>
        /// Read by both the height and draw methods, so it must not change between measuring and
        /// drawing a question.
        /// </summary>
        public bool ShouldPrintFaaNumber
        {
            set { this.shouldPrintFaaNumber = value; }
            get { return this.shouldPrintFaaNumber; }
        }
        #endregion Properties

        /// <summary>
        /// The height in points of a spacer that goes between the printed
        /// pieces like question, answers, and explanation.
        /// </summary>
        private int spacerHeight = 3;

        /// <summary>
        /// A constructor for a question with explanation intended only for printing.
        /// </summary>
        public PrintablePWQuestionWithExplanation()
        {
        }

        /// <summary>
        /// Determines the height in points of the component string with the specified
        /// width, font, and graphics context.
        /// </summary>
        /// <param name="theString">The string whose height you want.</param>
        /// <param name="printAreaWidth">The width in points of the print area where this string is printed.</param>
        /// <param name="font">The font in which the string is printed.</param>
        /// <param name="graphics">The graphics context in which the string is printed.</param>
        /// <returns>The height of the string in points.</returns>
        public static int HeightOfComponentString(string theString, int printAreaWidth, Font font, Graphics graphics)
        {
            // MeasureString wraps the text at the given width, so the height grows with the number
            // of wrapped lines.
            SizeF stringSize = graphics.MeasureString(theString, font, printAreaWidth);
            // The cast truncates, so a measured 18.9 becomes 18; the drawing rectangle can then be
            // slightly shorter than the text.
            int theHeight = (int)stringSize.Height;
            return theHeight;
        }

        /// <summary>
        /// Draws the component string at the specified x and y origin with the specified printable width,
        /// font, and graphics context.
        /// </summary>
        /// <param name="x">The x coordinate of the origin of the string in points.</param>
        /// <param name="y">The y coordinate of the origin of the string in points.</param>
        /// <param name="theString">The string whose height you want.</param>
        /// <param name="printAreaWidth">The width in points of the print area where this string is printed.</param>
        /// <param name="font">The font in which the string is printed.</param>
        /// <param name="graphics">The graphics context in which the string is printed.</param>
        /// <returns>The height of the string in points.</returns>
        public static int DrawComponentString(float x, float y, string theString, int printAreaWidth,
                                             Font font, Graphics graphics)
        {
            // The rectangle height is the measured height, so text is clipped to the same lines
            // that were counted when the layout was measured.
            int theHeight = HeightOfComponentString(theString, printAreaWidth, font, graphics);
            // Create rectangle for printing.
            RectangleF rect = new RectangleF(x, y, printAreaWidth, theHeight);
            // Draw the string in the rectangle to be printed.
            graphics.DrawString(theString, font, Brushes.Black, rect);
            return theHeight;
        }

        /// <summary>
        /// Determines the height in points of the question with the specified width, font,
        /// and graphics context.
        /// </summary>
        /// <param name="printAreaWidth">The width in points of the print area where this string is printed.</param>
        /// <param name="font">The font in which the string is printed.</param>
        /// <param name="graphics">The graphics context in which the string is printed.</param>
        /// <returns>The height of the string in points.</returns>
        public int HeightOfQuestionWithPrintAreaWidth_Font_graphicsContext(int printAreaWidth,
                                             Font font, Graphics graphics)
        {
            // Built the same way in Draw; any change to the label format must be made in both
            // places to keep heights accurate.
            string faaNumberComponent = ShouldPrintFaaNumber ? String.Format(" ({0})", this.FaaQnum) : "";
            // Question
            string questionString = String.Format("{0}{1}- {2}", this.QuizQNum, faaNumberComponent, this.Question);
            int questionHeight = HeightOfComponentString(questionString, printAreaWidth, font, graphics);
            // AnswerA
            string answerAString = (this.CorrectChoice == "A" ? "*" : "") + "A- " + this.AnswerA;
            int answerAHeight = HeightOfComponentString(answerAString, printAreaWidth, font, graphics);
            // AnswerB
            string answerBString = (this.CorrectChoice == "B" ? "*" : "") + "B- " + this.AnswerB;
            int answerBHeight = HeightOfComponentString(answerBString, printAreaWidth, font, graphics);
            // AnswerC
            string answerCString = (this.CorrectChoice == "C" ? "*" : "") + "C- " + this.AnswerC;
            int answerCHeight = HeightOfComponentString(answerCString, printAreaWidth, font, graphics);
            // ExplanationString
            string explanationString = "Expl- " + this.Explanation;
            int explanationHeight = HeightOfComponentString(explanationString, printAreaWidth, font, graphics);

            // The height sums five pieces and four spacers, for example 40 + 3
            // + 20 + 3 + 20 + 3 + 20 + 3 + 60 = 172.
            int totalHeight = questionHeight + spacerHeight + answerAHeight + spacerHeight
                + answerBHeight + spacerHeight + answerCHeight + spacerHeight + explanationHeight;
            return totalHeight;
        }

        /// <summary>
        /// Draws the question with the specified x and y origin, printable width,
        /// font, and graphics context.
        /// </summary>
        /// <param name="x">The x coordinate of the origin of the string in points.</param>
        /// <param name="y">The y coordinate of the origin of the string in points.</param>
        /// <param name="printAreaWidth">The width in points of the print area where this string is printed.</param>
        /// <param name="font">The font in which the string is printed.</param>
        /// <param name="graphics">The graphics context in which the string is printed.</param>
        public void Draw(float x, float y, int printAreaWidth,
                                             Font font, Graphics graphics)
        {
            // Running y position; each piece is drawn at the running y value and then it is
            // advanced by that piece's height plus a spacer.
            float yIndex = y;
            string faaNumberComponent = ShouldPrintFaaNumber ? String.Format(" ({0})", this.FaaQnum) : "";
            // Question
            string questionString = String.Format("{0}{1}- {2}", this.QuizQNum, faaNumberComponent, this.Question);
            yIndex += DrawComponentString(x, yIndex, questionString, printAreaWidth, font, graphics);
            yIndex += spacerHeight;
            // AnswerA
            string answerAString = (this.CorrectChoice == "A" ? "*" : "") + "A- " + this.AnswerA;
            yIndex += DrawComponentString(x, yIndex, answerAString, printAreaWidth, font, graphics);
            yIndex += spacerHeight;
            // AnswerB
            string answerBString = (this.CorrectChoice == "B" ? "*" : "") + "B- " + this.AnswerB;
            yIndex += DrawComponentString(x, yIndex, answerBString, printAreaWidth, font, graphics);
            yIndex += spacerHeight;
            // AnswerC
            string answerCString = (this.CorrectChoice == "C" ? "*" : "") + "C- " + this.AnswerC;
            yIndex += DrawComponentString(x, yIndex, answerCString, printAreaWidth, font, graphics);
            yIndex += spacerHeight;
            // ExplanationString
            string explanationString = "Expl- " + this.Explanation;
            yIndex += DrawComponentString(x, yIndex, explanationString, printAreaWidth, font, graphics);
            // Draw adds a trailing spacer that the height method does not count, so the drawn
            // block is spacerHeight taller than reported.
            yIndex += spacerHeight;
        }
    }
}
