/*
 * Maps a screen ID to the view model type to show. A null ID or TRANSITMENU gives MainViewModel
 * and WELCOME gives WelcomeViewModel. KIPSMENU, EVENTMENU and every other value reach the final
 * throw, so callers get InvalidOperationException for screens without a mapping.
 */
using System;
using Suica.ViewModel.ADSC_Main;

namespace Suica.ViewModel.Parsers
{
    public static class ViewModelTypeParser
    {
        public static Type ScreenIDtoViewModel(MobileSuicaNGAPI.Constants.eScreenID? screenID)
        {
            if (screenID == null)
            {
                return typeof(MainViewModel);
            }
            if (screenID != null)
            {
                switch (screenID)
                {
                    case MobileSuicaNGAPI.Constants.eScreenID.KIPSMENU:
                    case MobileSuicaNGAPI.Constants.eScreenID.EVENTMENU:
                        // Breaking here instead of returning sends these two IDs to the exception
                        // below.
                        break;

                    case MobileSuicaNGAPI.Constants.eScreenID.TRANSITMENU:
                        return typeof(MainViewModel);
                        
                    case MobileSuicaNGAPI.Constants.eScreenID.WELCOME:
                        return typeof(WelcomeViewModel);
                }
            }
            throw new InvalidOperationException("can't parse to ViewModel");
        }
    }
}
