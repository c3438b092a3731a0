/*
 * Publishes application-wide notifications through plain C# events, with no state beyond each
 * event's subscriber list. Every notification follows one pattern: a delegate type, an event of
 * that type, and a public method of the same name that fires the event. Senders call the method,
 * and subscribers attach handlers to the matching On... event. The handlers run synchronously on
 * the caller's thread, in the order they subscribed.
 */
namespace obvalor
{
    public class NotificationCenter
    {
        public delegate void ActivationInfoChangedHandler();
        /// <summary>
        /// Subscribers attach with += and must detach with -= themselves, because this object keeps
        /// a reference to every handler it holds.
        /// </summary>
        public event ActivationInfoChangedHandler OnActivationInfoChanged;
        public void ActivationInfoChanged()
        {
            // The null check is needed because an event with no subscribers is null, and invoking
            // it would throw NullReferenceException.
            if (OnActivationInfoChanged != null) OnActivationInfoChanged();
        }

        public delegate void UpdateCompletedSuccessfullyHandler();
        public event UpdateCompletedSuccessfullyHandler OnUpdateCompletedSuccessfully;
        public void UpdateCompletedSuccessfully()
        {
            if (OnUpdateCompletedSuccessfully != null) OnUpdateCompletedSuccessfully();
        }

        // two arguments must be supplied (this is a convention that applies to 
        // these PreferenceManager-destined events - and it's so PreferenceBroadcaster 
        // can recognize such a notification and eagerly broadcast the corresponding 
        // preference value change)
        public delegate void AlwaysShowExplanationBoxPrefChangedHandler(object o, System.EventArgs e);
        public event AlwaysShowExplanationBoxPrefChangedHandler OnAlwaysShowExplanationBoxPrefChanged;
        public void AlwaysShowExplanationBoxPrefChanged()
        {
            // Both arguments are always null here, so handlers of this event must not dereference
            // o or e.
            if (OnAlwaysShowExplanationBoxPrefChanged != null) OnAlwaysShowExplanationBoxPrefChanged(null,null);
        }

        public delegate void StoredQuizzesChangedHandler();
        public event StoredQuizzesChangedHandler OnStoredQuizzesChanged;
        public void StoredQuizzesChanged()
        {
            if (OnStoredQuizzesChanged != null) OnStoredQuizzesChanged();
        }

        public delegate void StoredStudySessionsChangedHandler();
        public event StoredStudySessionsChangedHandler OnStoredStudySessionsChanged;
        public void StoredStudySessionsChanged()
        {
            if (OnStoredStudySessionsChanged != null) OnStoredStudySessionsChanged();
        }

        public delegate void GradedQuizzesChangedHandler();
        public event GradedQuizzesChangedHandler OnGradedQuizzesChanged;
        public void GradedQuizzesChanged()
        {
            if (OnGradedQuizzesChanged != null) OnGradedQuizzesChanged();
        }

        public delegate void GradedStudySessionsChangedHandler();
        public event GradedStudySessionsChangedHandler OnGradedStudySessionsChanged;
        public void GradedStudySessionsChanged()
        {
            if (OnGradedStudySessionsChanged != null) OnGradedStudySessionsChanged();
        }

		public delegate void RegistrationGridClosedHandler();
		public event RegistrationGridClosedHandler OnRegistrationGridClosed;
		public void RegistrationGridClosed()
		{
			if (OnRegistrationGridClosed != null) OnRegistrationGridClosed();
		}

        public delegate void InitLockDownStateHandler(object sender);
        public event InitLockDownStateHandler OnInitLockDownState;
        /// <summary>
        /// The sender is passed through unchanged, so a handler can tell which object requested the
        /// lockdown.
        /// </summary>
        public void InitLockDownState(object sender)
        {
            if (OnInitLockDownState != null) OnInitLockDownState(sender);
        }

        public delegate void ReleaseLockDownStateHandler(object sender);
        public event ReleaseLockDownStateHandler OnReleaseLockDownState;
        /// <summary>
        /// Nothing here pairs this call with InitLockDownState or counts nested requests, so each
        /// call fires the event once.
        /// </summary>
        public void ReleaseLockDownState(object sender)
        {
            if (OnReleaseLockDownState != null) OnReleaseLockDownState(sender);
        }

        public delegate void QuizWindowOpened_uniqueIDHandler(object sender, string uniqueID);
        public event QuizWindowOpened_uniqueIDHandler OnQuizWindowOpened_uniqueID;
        public void QuizWindowOpened_uniqueID(object sender, string uniqueID)
        {
            // The uniqueID is forwarded as given, with no check for null, empty or duplicate
            // values.
            if (OnQuizWindowOpened_uniqueID != null) OnQuizWindowOpened_uniqueID(sender, uniqueID);
        }

        public delegate void QuizWindowClosed_uniqueIDHandler(object sender, string uniqueID);
        public event QuizWindowClosed_uniqueIDHandler OnQuizWindowClosed_uniqueID;
        /// <summary>
        /// The uniqueID identifies the quiz window being closed, as in the matching opened
        /// notification.
        /// </summary>
        public void QuizWindowClosed_uniqueID(object sender, string uniqueID)
        {
            // Closing and opening are independent events, so subscribers must match the two by
            // uniqueID themselves.
            if (OnQuizWindowClosed_uniqueID != null) OnQuizWindowClosed_uniqueID(sender, uniqueID);
        }
    }
}
