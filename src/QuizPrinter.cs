using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Printing;

namespace obvalor
{
    /// <summary>
    /// Prints a quiz over as many pages as needed: a title on every page, a name line on the first,
    /// whole question blocks that are never split, and a footer with time stamp and page number.
    /// </summary>
    public class QuizPrinter
    {
        /// <summary>
        /// The font in which questions are printed.
        /// </summary>
        private Font questionFont;

        /// <summary>
        /// The font in which the title and footer are printed.
        /// </summary>
        private Font titleFont;

        /// <summary>
        /// The number of pages printed so far in the current print job.
        /// </summary>
        private int pagesPrinted;

        /// <summary>
        /// The time at which the current print job began.
        /// </summary>
        private DateTime timeStamp;

        #region Properties
        private ArrayList questionsInQuiz;
        /// <summary>
        /// The list of questions from the quiz.
        /// </summary>
        public ArrayList QuestionsInQuiz
        {
            set { this.questionsInQuiz = value; }
            get { return this.questionsInQuiz; }
        }

        private ArrayList questionsToPrint;
        /// <summary>
        /// The list of printable versions of these questions from the quiz.
        /// </summary>
        public ArrayList QuestionsToPrint
        {
            set { this.questionsToPrint = value; }
            get { return this.questionsToPrint; }
        }

        private int currentQuestionIndex;
        /// <summary>
        /// The index of the current question.
        /// </summary>
        public int CurrentQuestionIndex
        {
            set { this.currentQuestionIndex = value; }
            get { return this.currentQuestionIndex; }
        }

        private string quizTitle;
        /// <summary>
        /// The title of the quiz that will be printed.
        /// </summary>
        public string QuizTitle
        {
            set { this.quizTitle = value; }
            get { return this.quizTitle; }
        }

        private bool shouldPrintFaaNum;
        /// <summary>
        /// Whether FAA number should be printed for each question.
        /// </summary>
        public bool ShouldPrintFaaNum
        {
            set { this.shouldPrintFaaNum = value; }
            get { return this.shouldPrintFaaNum; }
        }
        #endregion Properties

        /// <summary>
        /// The document that is printed.
        /// </summary>
        public PrintDocument pd = new PrintDocument();

        /// <summary>
        /// Constructor for a question printer to print questions from the quiz to either
        /// the teacher's report or the student's copy of the quiz.
        /// </summary>
        public QuizPrinter()
        {
            QuestionsToPrint = new ArrayList();
            // The three handlers keep state across pages of a single print job: fonts and question
            // list set at begin, the question index advanced per page, fonts released at end.
            pd.PrintPage += new PrintPageEventHandler(this.pdPrintPage);
            pd.BeginPrint += new PrintEventHandler(this.pdBeginPrint);
            pd.EndPrint += new PrintEventHandler(this.pdEndPrint);
            // Margins are set in hundredths of an inch, so 50 is half an inch at top and bottom.
            pd.DefaultPageSettings.Margins.Top = 50;
            pd.DefaultPageSettings.Margins.Bottom = 50;
        }

        /// <summary>
        /// Creates any fonts needed for printing. Creates a time stamp.
        /// </summary>
        /// <param name="sender">The sender of the print process begin event.</param>
        /// <param name="e">The print process begin event argument.</param>
        private void pdBeginPrint(object sender, PrintEventArgs e)
        {
            // Fonts are created per print job because pdEndPrint disposes them; creating them in
            // the constructor would leave a second job with disposed fonts.
            questionFont = new Font("Arial", 12);
            titleFont = new Font("Arial", 14, FontStyle.Bold);

            timeStamp = DateTime.Now;

            // The printable list is built anew for each job from QuestionsInQuiz, so a changed
            // quiz list is printed; a list supplied through QuestionsToPrint alone is used as is.
            if (QuestionsInQuiz != null)
            {
                QuestionsToPrint.Clear();
                foreach (PWQuestion q in QuestionsInQuiz)
                {
                    PrintablePWQuestion pq = new PrintablePWQuestion();
                    pq.Question = q.Question;
                    pq.QuizQNum = q.Quizqnum;
                    pq.FaaQnum = q.Asaqnum;
                    pq.AnswerA = q.AnswerA;
                    pq.AnswerB = q.AnswerB;
                    pq.AnswerC = q.AnswerC;
                    pq.CorrectChoice = q.CorrectChoice;
                    // The FAA number setting is copied when the list is built at the job's
                    // begin; changing ShouldPrintFaaNum later affects the next job.
                    pq.ShouldPrintFaaNumber = ShouldPrintFaaNum;
                    QuestionsToPrint.Add(pq);
                }
            }
            // Reset so every print job, including a preview followed by a print or one after a
            // job that ended early, starts at the first question on page 1.
            CurrentQuestionIndex = 0;
            pagesPrinted = 0;
        }

        /// <summary>
        /// Prints the quiz questions to the number of pages that can fit in the print area.
        /// </summary>
        /// <param name="sender">The sender of the print page event.</param>
        /// <param name="e">The print page event argument.</param>
        private void pdPrintPage(object sender, PrintPageEventArgs e)
        {
            // These will be the inner dimensions of the printable area of the page.
            int innerXOrigin = e.MarginBounds.Left;
            int innerYOrigin = e.MarginBounds.Top;

            int yIndex = innerYOrigin;
            // Actual height of all the print elements.
            int allPrintElementsHeight = 0;
            // Spacer between print elements.
            int spacerHeight = 20;
            // The height in points of the print area. 
            int printAreaHeight = e.MarginBounds.Height;
            // The width in points of the print area.
            int printAreaWidth = e.MarginBounds.Width;

            PrintablePWQuestion pq = null;            

            // Print quiz title
            int titleHeight = PrintUtils.DrawStringWithWidth(innerXOrigin, innerYOrigin, quizTitle, printAreaWidth,
                                                             titleFont, e.Graphics);
            // Title and spacer are counted in both the drawing position and the used height so the
            // fit test sees the space already taken.
            yIndex += titleHeight + spacerHeight;
            allPrintElementsHeight += titleHeight + spacerHeight;

            // pagesPrinted is zero only on the first page of a job, so the name line appears once.
            if (pagesPrinted == 0)
            {
                // Print name box space
                string nameString = "Name:______________________________________________";
                int nameHeight = PrintUtils.DrawStringWithWidth(innerXOrigin, yIndex, nameString, printAreaWidth,
                                                                questionFont, e.Graphics);
                yIndex += nameHeight + spacerHeight;
                allPrintElementsHeight += nameHeight + spacerHeight;
            }

            // If there is more room on this page for an entire question block, print the entire
            // question block. The last page will have a variable height.
            int firstQuestionOnPage = CurrentQuestionIndex;
            while (CurrentQuestionIndex < QuestionsToPrint.Count)
            {
                pq = (PrintablePWQuestion)QuestionsToPrint[CurrentQuestionIndex];
                // Only whole questions are placed; a question that does not fit moves in full to
                // the next page. One that does not fit a page without the name line is placed alone
                // on such a page, since no later page has more room.
                int questionHeight = pq.HeightOfQuestionWithPrintAreaWidth_Font_graphicsContext(printAreaWidth, questionFont,
                    e.Graphics);
                // The title font height is a guess of how much space we need at the bottom of the page for page numbers and
                // timestamps. It doesn't really matter that it's not exact since it will only matter on the page on which
                // all the quiz questions will not fit.
                if (allPrintElementsHeight + questionHeight <= printAreaHeight - titleFont.GetHeight()
                    || (CurrentQuestionIndex == firstQuestionOnPage && pagesPrinted > 0))
                {
                    pq.Draw(innerXOrigin, yIndex, printAreaWidth, questionFont, e.Graphics);
                    yIndex += questionHeight + spacerHeight;
                    allPrintElementsHeight += questionHeight + spacerHeight;
                    CurrentQuestionIndex++;
                }
                else
                {
                    break;
                }
            } // End while
            
            // Print time stamp and page number
            pagesPrinted++;
            DrawPageFooter(printAreaWidth, e);

            if (CurrentQuestionIndex < QuestionsToPrint.Count)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
                // Reset when the job finishes so the next job again starts at page 1 and prints
                // the name line.
                pagesPrinted = 0;
            }
        }

        /// <summary>
        /// Cleans up anything needed after the print process ends.
        /// </summary>
        /// <param name="sender">The sender of the print process end event.</param>
        /// <param name="e">The print process end event argument.</param>
        private void pdEndPrint(object sender, PrintEventArgs e)
        {
            // Releases the fonts created in pdBeginPrint; both must exist, so this relies on
            // BeginPrint having run first.
            questionFont.Dispose();
            titleFont.Dispose();
        }

        /// <summary>
        /// Draws the page footer with the time stamp and page number.
        /// </summary>
        /// <param name="printableAreaWidth">The width of the print area in points.</param>
        /// <param name="e">The print page event argument.</param>
        private void DrawPageFooter(int printableAreaWidth, PrintPageEventArgs e)
        {
            // Draw time stamp
            string timeStampString = timeStamp.ToShortDateString() + " " + timeStamp.ToShortTimeString();
            int timeStampHeight = PrintUtils.HeightOfString(timeStampString, printableAreaWidth, titleFont, e.Graphics);
            // This positions the time stamp at the lower left of the page.
            PrintUtils.DrawStringWithWidth(e.MarginBounds.Left,
                                           e.MarginBounds.Bottom - timeStampHeight,
                                           timeStampString, printableAreaWidth, titleFont, e.Graphics);
            
            // Draw the page number.
            string pageNumString = "Page " + pagesPrinted.ToString();
            // The measured width is subtracted from the right margin to right-align the page
            // number.
            int pageNumWidth = PrintUtils.WidthOfString(pageNumString, printableAreaWidth, titleFont, e.Graphics);
            // This positions the page number at the lower right of the page.
            PrintUtils.DrawStringWithWidth(e.MarginBounds.Right - pageNumWidth,
                                           e.MarginBounds.Bottom - timeStampHeight,
                                           pageNumString, printableAreaWidth, titleFont, e.Graphics);
        }

        /// <summary>
        /// Draws a rectangle in the specified graphics context with the specified bounds and color.
        /// </summary>
        /// <param name="x">The x coordinate of the rectangle's origin in points.</param>
        /// <param name="y">The y coordinate of the rectangle's origin in points.</param>
        /// <param name="width">The width of the rectangle in points.</param>
        /// <param name="height">The height of the rectangle in points.</param>
        /// <param name="color">The color of the rectangle.</param>
        /// <param name="graphics">The graphics context in which the rectangle is printed.</param>
        private void DrawLayoutRectangle(int x, int y, int width, int height, Color color, Graphics graphics)
        {
            graphics.DrawRectangle(new Pen(color, 1), x, y, width, height);
        }
    }
}
