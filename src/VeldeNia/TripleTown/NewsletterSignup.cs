/*
 * Decides across app launches whether to show the newsletter signup on its own, using a welcome
 * state and a date saved in PlayerPrefs. The first check only starts a 7-day wait; the prompt then
 * appears after 7 days and again after 14 more, each time advancing the state and restarting the
 * clock. Submitting an email jumps to the completed state. The show reason chosen by
 * ShouldShowAtStart goes with the tracking event sent on submit, or on destroy if nothing was
 * submitted.
 */
using UnityEngine;
using System;

namespace VeldeNia.TripleTown
{
    class NewsletterSignup : ExitStore
    {
        static readonly string s_welcomeStatePref = "newsletterWelcomeState";
        static readonly string s_welcomeDatePref = "newsletterWelcomeDate";
        /// <summary>
        /// Set only when ShouldShowAtStart returns true, read by SendTrackingEvent, and reset to
        /// ForumButtonClicked in OnDestroy.
        /// </summary>
        private static ShowReason s_nextShowReason;

        static readonly string s_trackingEvent = "newsletter_signup";

        public static bool ShouldShowAtStart()
        {
            WelcomeState welcomeState = CurrentWelcomeState;

            if (welcomeState == WelcomeState.CompletedWelcome)
            {
                Debug.Log("already presented all newsletters");
                return false;
            }
            
            WelcomeState nextWelcomeState = welcomeState;
            // Only stored when a newsletter can be shown, which happens only in the two waiting
            // states, and both overwrite it.
            var showReason = ShowReason.ForumButtonClicked;
            
            string lastWelcomeDateString = PlayerPrefs.GetString(s_welcomeDatePref, string.Empty);
            bool canShowNewsletter = false;
            
            // Parses the date saved at the last state change and runs only in the waiting states.
            // Example: saved 8 days ago with a 7-day delay gives TotalDays 8 >= 7, so the prompt
            // shows and the state advances; at 5 days nothing changes.
            Action<int> checkNewsletterAge = daysDelayToNextStep =>
                {
                    var timeSinceNewsletterOpened = DateTime.Now - DateTime.Parse(lastWelcomeDateString);
                    bool canShowNextNewsletter = timeSinceNewsletterOpened.TotalDays >= daysDelayToNextStep;
                    if (canShowNextNewsletter)
                    {
                        canShowNewsletter = true;
                        // Relies on enum order: WaitingForFirstNewsletter plus one is
                        // WaitingForSecondNewsletter, which plus one is CompletedWelcome.
                        nextWelcomeState = welcomeState + 1;
                    }
                };

            switch (welcomeState)
            {
                case WelcomeState.Uninitialised:
                    // The first check never shows anything; it only saves the date that starts the
                    // 7-day wait.
                    nextWelcomeState = WelcomeState.WaitingForFirstNewsletter;
                    break;
                case WelcomeState.WaitingForFirstNewsletter:
                    checkNewsletterAge(7);
                    showReason = ShowReason.FirstAutomaticNewsletter;
                    break;
                case WelcomeState.WaitingForSecondNewsletter:
                    checkNewsletterAge(14);
                    showReason = ShowReason.SecondAutomaticNewsletter;
                    break;
            }
            
            // The date is reset only on a state change, so a wait not yet over keeps counting from
            // the earlier date.
            if (nextWelcomeState != welcomeState)
            {
                Debug.Log("new newsletter state " + nextWelcomeState);
                CurrentWelcomeState = nextWelcomeState;
                
                string updatedDateString = DateTime.Now.ToString();
                PlayerPrefs.SetString(s_welcomeDatePref, updatedDateString);
            }

            if (canShowNewsletter)
            {
                s_nextShowReason = showReason;                
            }
            
            Debug.Log("can show newsletter " + canShowNewsletter);
            return canShowNewsletter;
        }

        [CUDLR.Command("reset newsletter welcome", "makes newsletter reappear in welcome-back slot", isDevCommand: true)]
        public static void CUDLR_ResetNewsletter()
        {
            // With both keys gone the state reads back as Uninitialised, so the cycle restarts at
            // the next check.
            PlayerPrefs.DeleteKey(s_welcomeStatePref);
            PlayerPrefs.DeleteKey(s_welcomeDatePref);
            Debug.Log("newsletter can now reappear in welcome-back slot");
        }

        [SerializeField] TextMesh m_emailField;

        string m_defaultEmail = "";
        SubmissionState m_submissionState;

        public override void Start()
        {
            m_defaultEmail = m_emailField.text;
        }

        public override void DoButtonAction()
        {
            string enteredText = m_emailField.text;

            // Text still equal to the field's starting text counts as nothing entered, so nothing
            // is subscribed or tracked.
            if (enteredText == m_defaultEmail || string.IsNullOrEmpty(enteredText))
            {
                return;
            }
            MailChimp.SubscribeAddressToMailingList(m_emailField.text);
            CurrentWelcomeState = WelcomeState.CompletedWelcome;
            SendTrackingEvent(SubmissionState.Submitted);
            // Keeps OnDestroy from sending a not-submitted event for this instance.
            m_submissionState = SubmissionState.Submitted;
            base.DoButtonAction(); // call base at end
        }

        enum ShowReason
        {
            ForumButtonClicked,
            FirstAutomaticNewsletter,
            SecondAutomaticNewsletter
        }

        enum SubmissionState
        {
            NotYetSubmitted,
            Submitted
        }

        /// <summary>
        /// Saved as an int in PlayerPrefs and advanced by adding one, so reordering the members
        /// changes what saved values mean.
        /// </summary>
        enum WelcomeState
        {
            Uninitialised,
            WaitingForFirstNewsletter,
            WaitingForSecondNewsletter,
            CompletedWelcome
        }
        
        /// <summary>
        /// A missing key reads as Uninitialised.
        /// </summary>
        static WelcomeState CurrentWelcomeState
        {
            get
            {
                return (WelcomeState)PlayerPrefs.GetInt(s_welcomeStatePref, (int)WelcomeState.Uninitialised);
            }
            set
            {                
                PlayerPrefs.SetInt(s_welcomeStatePref, (int)value);
            }
        }

        void OnDestroy()
        {
            // Closing without a submission sends a tracking event with value 0.
            if (m_submissionState == SubmissionState.NotYetSubmitted)
            {
                SendTrackingEvent(SubmissionState.NotYetSubmitted);
            }
            
            // default value, for use by the forums button
            s_nextShowReason = ShowReason.ForumButtonClicked;
        }

        static void SendTrackingEvent(SubmissionState state)
        {
            int submissionInt = state == SubmissionState.NotYetSubmitted ? 0 : 1;
            
            // The reason is an automatic one only if ShouldShowAtStart returned true since the
            // last destroy; otherwise it is ForumButtonClicked.
            PhantasmBinding.TrackMiscellaneousEvent(s_trackingEvent, s_nextShowReason.ToString(), submissionInt);
        }
    }
}
