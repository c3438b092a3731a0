using System.Collections;
using System.Windows.Forms;

namespace obvalor
{
	/// <summary>
	/// Answers the modal dialogs and message boxes that an action opens, as a user would, and
	/// keeps their captions.
	/// </summary>
	public class DialogAnswerer
	{
		public ArrayList Captions = new ArrayList();
		private DialogResult answer;

		public static DialogAnswerer Run(DialogResult answer, MethodInvoker action)
		{
			return Run(answer, 200, action);
		}

		/// <summary>
		/// Answers every so many milliseconds, so that a dialog may stay open that long.
		/// </summary>
		public static DialogAnswerer Run(DialogResult answer, int milliseconds, MethodInvoker action)
		{
			DialogAnswerer answerer = new DialogAnswerer();
			answerer.answer = answer;
			Timer timer = new Timer();
			timer.Interval = milliseconds;
			timer.Tick += new System.EventHandler(answerer.Tick);
			timer.Start();
			try
			{
				action();
				Application.DoEvents();
			}
			finally
			{
				timer.Stop();
			}
			return answerer;
		}

		private void Tick(object sender, System.EventArgs e)
		{
			foreach (Form form in new ArrayList(Application.OpenForms))
			{
				if (form.Modal)
				{
					Captions.Add(form.Text);
					form.DialogResult = answer;
				}
			}
		}
	}
}
