/*
 * A debugging window: two buttons show every quiz descriptor from a shared database manager in the
 * text box, each followed by a blank line, and three buttons delete stored records. The delete
 * handlers leave the text box unchanged.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace obvalor
{
	public partial class DebugForm : Form
	{
		public DebugForm()
		{
			InitializeComponent();
		}

		public void SetText(String s) 
		{
			this.richTextBox1.Text = s;
		}

		private void btnDumpGradedQuizzes_Click(object sender, EventArgs e)
		{
			ArrayList aL = GradedQuizzesDatabaseManager.SharedInstance().QuizDescriptors();
			
			String s = "";
			// Each element is cast to String, so a non-string entry throws InvalidCastException;
			// an empty list clears the box.
			foreach ( String s1 in aL )
			{
				s+= s1;
				s+= Environment.NewLine+Environment.NewLine;
			}
			this.richTextBox1.Text = s;
		}


		private void btnDumpStoredQuizzes_Click(object sender, EventArgs e)
		{
			ArrayList aL = QuizzesDatabaseManager.SharedInstance().QuizDescriptors();

			String s = "";
			foreach (String s1 in aL)
			{
				s += s1;
				s += Environment.NewLine + Environment.NewLine;
			}
			this.richTextBox1.Text = s;
		}

		private void btnDeleteGraded_Click(object sender, EventArgs e)
		{
		    // Press a dump button afterwards to see the result.
		    QuizzesDatabaseManager.SharedInstance().DeleteAllGradedQuizDescriptors();
		}

		
		private void btnDeleteAllQuizzes_Click(object sender, EventArgs e)
		{
			QuizzesDatabaseManager.SharedInstance().DeleteAllQuizDescriptors();
		}


		private void btnDeleteTestTrackers_Click(object sender, EventArgs e)
		{
			QuizzesDatabaseManager.SharedInstance().DeleteAllTestTrackerRecords();
		}
	}
}
