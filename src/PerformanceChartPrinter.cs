/*
 * Prints a one-page performance report with a title, six labelled info lines, and one row per
 * PerformanceChartItem. Each row shows a colored bar for the share of correct answers, the count
 * as "correct/possible" and the percentage. All values come from properties set before printing.
 * pdBeginPrint creates the fonts, pdPrintPage draws everything and pdEndPrint disposes them. The
 * page handler never sets HasMorePages, so the output is a single page.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Drawing;

namespace obvalor
{
	public class PerformanceChartPrinter
	{

		/*		Members
		*/
		private Font	chartItemFont;
		private Font	titleFont;
		private DateTime timeStamp;
		private ArrayList performanceChartItems;

		/// <summary>
		/// Bar height in page units; rows advance by the chapter title's drawn height, not by this
		/// value.
		/// </summary>
		private const int performanceBarHeight = 14;
		private const int horizontalSpaceBetweenChartItems = 10;
		private const int verticalSpaceBetweenInfoFields = 5;
		private const int verticalSpaceBetweenMainDocumentSections = 20;
		private string quizTitle;
		private string score;
		private string quizDateString;
		private string studentName;
		private string databaseName;
		private string timeTakenString;
		/*		Properties
		*/
		public ArrayList PerformanceChartItems
		{
			get { return performanceChartItems; }
			set { performanceChartItems = value; }
		}
		public string QuizTitle
		{
			get { return quizTitle; }
			set { quizTitle = value; }
		}
		public string Score
		{
			get { return score; }
			set { score = value; }
		}
		public string QuizDateString
		{
			get { return quizDateString; }
			set { quizDateString = value; }
		}
		public string StudentName
		{
			get { return studentName; }
			set { studentName = value; }
		}
		public string DatabaseName
		{
			get { return databaseName; }
			set { databaseName = value; }
		}
		public string TimeTakenString
		{
			get { return timeTakenString; }
			set { timeTakenString = value; }
		}

/// <summary>
/// The constructor wires this document's events to the handlers below, and callers print or preview
/// through it.
/// </summary>
public System.Drawing.Printing.PrintDocument pd = new PrintDocument();
		/*		Constructor
		*/
		public PerformanceChartPrinter()
		{
			pd.PrintPage += new PrintPageEventHandler(pdPrintPage);
			pd.BeginPrint += new PrintEventHandler(pdBeginPrint);
			pd.EndPrint += new PrintEventHandler(pdEndPrint);
			pd.DefaultPageSettings.Margins.Top = 50;
			pd.DefaultPageSettings.Margins.Bottom = 50;
		}

		/// <summary>
		/// Returns the measured width of the widest ChapTitle in chartItemFont, truncated to an
		/// int, or 0 for an empty list. Every bar starts that far plus 10 units right of the
		/// margin, so the bars line up. It needs chartItemFont, so it only works during a print
		/// job.
		/// </summary>
		int WidthOfLongestChapterTitleString(Graphics g)
		{
			int longestWidth = 0;

		    foreach (PerformanceChartItem performanceChartItem in PerformanceChartItems)
		    {
		        SizeF s = g.MeasureString(performanceChartItem.ChapTitle, chartItemFont);
		        int curWidth = (int)s.Width;
		        if (curWidth > longestWidth) longestWidth = curWidth;
		    }
			return longestWidth;
		}

		// EVENT HANDLER ----------------------------------------------------
		private void pdBeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// The fonts are created per job and disposed in pdEndPrint.
			chartItemFont = new Font("Arial",10);
			titleFont = new Font("Arial", 14, FontStyle.Bold);
			// The timestamp is read only by DrawPageFooter.
			timeStamp = System.DateTime.Now;
		}

		// EVENT HANDLER ----------------------------------------------------
		private void pdPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			int		myLeft = e.MarginBounds.Left;
			int		myTop = e.MarginBounds.Top;
			int		myBottom = e.MarginBounds.Bottom;
			int		currentYLocation = myTop;
			int		myHeight = e.MarginBounds.Height;
			int		barLeft;
			int		myWidth = e.MarginBounds.Width;
			
			int temp = PrintUtils.DrawStringWithWidth(myLeft, myTop, "Obvalor Performance Chart", myWidth, titleFont, e.Graphics);
			// 20 units separate the main sections, after the title and after the score line; 5
			// units separate the info lines.
			currentYLocation += temp + verticalSpaceBetweenMainDocumentSections;

            // A null property is concatenated as empty text, so only the label prints.
            string text = "Student Name: " + StudentName;
		    temp = PrintUtils.DrawStringWithWidth(myLeft, currentYLocation, text, myWidth, chartItemFont, e.Graphics);
			currentYLocation += temp + verticalSpaceBetweenInfoFields;

            text = "Test Name: " + QuizTitle;
		    temp = PrintUtils.DrawStringWithWidth(myLeft, currentYLocation, text, myWidth, chartItemFont, e.Graphics);
			currentYLocation += temp + verticalSpaceBetweenInfoFields;

            text = "Database Name: " + DatabaseName;
		    temp = PrintUtils.DrawStringWithWidth(myLeft, currentYLocation, text, myWidth, chartItemFont, e.Graphics);
			currentYLocation += temp + verticalSpaceBetweenInfoFields;

            text = "Test Date: " + QuizDateString;
		    temp = PrintUtils.DrawStringWithWidth(myLeft, currentYLocation, text, myWidth, chartItemFont, e.Graphics);
			currentYLocation += temp + verticalSpaceBetweenInfoFields;

			text = "Time Taken: " + TimeTakenString;
            temp = PrintUtils.DrawStringWithWidth(myLeft, currentYLocation, text, myWidth, chartItemFont, e.Graphics);
			currentYLocation += temp + verticalSpaceBetweenInfoFields;

		    text = "Total Score: " + Score;
		    temp = PrintUtils.DrawStringWithWidth(myLeft, currentYLocation, text, myWidth, chartItemFont, e.Graphics);
		    currentYLocation += temp + verticalSpaceBetweenMainDocumentSections;

            // PerformanceChartItems must be set before printing; rows are drawn in list order,
            // each starting at the left margin.
            foreach (PerformanceChartItem performanceChartItem in PerformanceChartItems)
            {
                temp = PrintUtils.DrawStringWithWidth(myLeft, currentYLocation, performanceChartItem.ChapTitle, myWidth, chartItemFont, e.Graphics);

                // Recomputed for each row, with the same result each time within a page.
                barLeft = myLeft + WidthOfLongestChapterTitleString(e.Graphics) + horizontalSpaceBetweenChartItems;

                // The division is done in double, so 7 of 10 gives 70.0 rather than an integer
                // result.
                double percentage = ((double)performanceChartItem.NumCorrect / (double)performanceChartItem.NumPossible) * 100;

                Color barColor;
                // Above 69.9 is green, above 49.9 is yellow, otherwise red: 70.0 is green, 50.0 is
                // yellow and 49.5 is red.
                if (percentage > 69.9) barColor = Color.Green;
                else if (percentage > 49.9) barColor = Color.Yellow;
                else barColor = Color.Red;

                //compute the width of the bar
                int maxBarWidth = 200;
                // The bar scales to 200 units at 100 percent: 70 percent gives 140, and 33.3
                // percent gives 66 after truncation.
                int barWidth = (int)((percentage / 100) * maxBarWidth);
                // A zero width becomes 1, so a chapter with no correct answers still shows a thin
                // mark.
                if (barWidth == 0) barWidth = 1;


                // The brush is disposed right after the fill; the black outline is then drawn over
                // the same rectangle.
                using(Brush brush = new SolidBrush(barColor))
                {
                    e.Graphics.FillRectangle(brush, barLeft, currentYLocation, barWidth, performanceBarHeight);    
                }
                
                using (Pen pen = new Pen(Color.Black))
                {
                    e.Graphics.DrawRectangle(pen, barLeft, currentYLocation, barWidth, performanceBarHeight);
                }
                
                //draw text to the right of the bar
                string strCorrect = string.Format("{0}/{1}", performanceChartItem.NumCorrect, performanceChartItem.NumPossible);
                // The text starts after the full 200-unit bar area plus 10, not after the bar's
                // actual width, so the counts form a column.
                barLeft = barLeft + maxBarWidth + horizontalSpaceBetweenChartItems;
                PrintUtils.DrawStringWithWidth(barLeft, currentYLocation, strCorrect, myWidth, chartItemFont, e.Graphics);

                // The "0.00" format gives two decimals, for example "70.00 %", using the current
                // culture's decimal separator.
                string strPercentage = string.Format("{0} %", percentage.ToString("0.00"));
                barLeft = barLeft + 50;
                PrintUtils.DrawStringWithWidth(barLeft, currentYLocation, strPercentage, myWidth, chartItemFont, e.Graphics);
                
                // The row advances by the chapter title's height with no extra gap.
                currentYLocation += temp;
            }
        }

		// EVENT HANDLER ----------------------------------------------------
		private void pdEndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			chartItemFont.Dispose();
			titleFont.Dispose();
		}

		//----------------------------------------------------------------------------------------
		private void DrawPageFooter(int printableAreaWidth, System.Drawing.Printing.PrintPageEventArgs e)
		{
			int height;
			// Draws only the date and time, at the bottom left in the title font.
			string dateTime = timeStamp.ToShortDateString() + " " + timeStamp.ToShortTimeString();
			height = PrintUtils.HeightOfString(dateTime, printableAreaWidth, titleFont, e.Graphics);
			PrintUtils.DrawStringWithWidth(e.MarginBounds.Left, e.MarginBounds.Bottom - height, dateTime, printableAreaWidth, titleFont, e.Graphics);
		}

		//----------------------------------------------------------------------------------------
		private void DrawLayoutRectangle(int x, int y, int width, int height, Color color, Graphics graphics)
		{
			// Outlines the rectangle with a one-unit pen in the given color.
			graphics.DrawRectangle(new Pen(color, 1), x, y, width, height);
		}
	}
	}
