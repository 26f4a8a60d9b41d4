using System;
using Fenranor.ViewModel.ADSC_Main;

namespace Fenranor.ViewModel.Parsers
{
    public static class ViewModelTypeParser
    {
        public static Type ScreenIDtoViewModel(MobileFenranorNGAPI.Constants.eScreenID? screenID)
        {
            if (screenID == null)
            {
                return typeof(MainViewModel);
            }
            // This check is always true here, because null was handled above.
            if (screenID != null)
            {
                switch (screenID)
                {
                    // These screen IDs, like any other unlisted ID, fall through to the exception.
                    case MobileFenranorNGAPI.Constants.eScreenID.KIPSMENU:
                    case MobileFenranorNGAPI.Constants.eScreenID.EVENTMENU:
                        break;

                    case MobileFenranorNGAPI.Constants.eScreenID.TRANSITMENU:
                        return typeof(MainViewModel);
                        
                    case MobileFenranorNGAPI.Constants.eScreenID.WELCOME:
                        return typeof(WelcomeViewModel);
                }
            }
            throw new InvalidOperationException("can't parse to ViewModel");
        }
    }
}
