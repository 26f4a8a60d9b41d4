/*
 * Decides whether two notice dialogs should be shown: one is shown once per instance, and the
 * other follows a stored preference with an in-memory override.
 */
using Suica.Model.ApplicationPreferences;

namespace Suica.Model
{
    public class NoticeDialogManager: INoticeDialogManager
    {
        private readonly IPreferencesManager _preferencesManager;

        private bool? _showGreenTicketNotice;
        private bool _showMainInfomationDialog = true; //第1画面を表示した後は表示しない。
        
        public NoticeDialogManager(IPreferencesManager preferencesManager)
        {
            this._preferencesManager = preferencesManager;
        }

        public bool ShowMainInfomationDialog
        {
            get
            {
                // Reading this getter has a side effect: the first read returns true and clears
                // the flag, so every later read on this instance returns false.
                if (_showMainInfomationDialog)
                {
                    this._showMainInfomationDialog = false;
                    return true;
                }
                return false;
            }
            private set
            {
                this._showMainInfomationDialog = value;
            }
        }

        public bool ShowGreenTicketNotice
        {
            // A non-null local value wins; while it is null, the preference is read on every
            // access.
            get => _showGreenTicketNotice ?? _preferencesManager.WillShowingGreenTicketCaution;
            private set => _showGreenTicketNotice = value;
        }

        public void SetGreenTicketNoticeDoNotShowAgain()
        {
            // Clearing the override first makes the getter fall through to the preference just
            // written, so it then reports false.
            _showGreenTicketNotice = null;
            _preferencesManager.WillShowingGreenTicketCaution = false;
        }
    }

}
