/*
 * Builds the JSON body for the login call. Cards are listed by idm alone, and a Set* method
 * chooses how the user is authenticated. Each setter writes its own BusinessType into Header and
 * replaces the authentication object with the shape that type uses. ToJson stamps the API ID and
 * serializes header, cardList and authentication. Because every setter overwrites both fields, the
 * last setter called decides the request.
 */
namespace MobileSuicaNGAPI.API.NAKALG
{
    public class LoginRequest
    {
        public const string APIID = "NAKALG01";

        public const string BusinessType_10 = "10";
        public const string BusinessType_20 = "20";
        public const string BusinessType_30 = "30";
        public const string BusinessType_40 = "40";
        public const string BusinessType_50 = "50";
        public const string BusinessType_60 = "60";
        public const string BusinessType_80 = "80";
        public const string BusinessType_90 = "90";

        public Common.CommonRequestHeader Header { get; set; } = new Common.CommonRequestHeader();

        private List<object> _cardList = new List<object>();

        /// <summary>
        /// This stays null until a Set* method runs, so without one the authentication key is
        /// omitted from the payload.
        /// </summary>
        private object _authentication;

        /// <summary>
        /// If no card is added, the JSON has an empty cardList array rather than a missing key.
        /// </summary>
        public void AddCard(string idm)
        {
            _cardList.Add(new
            {
                idm = idm
            });
        }

        #region SetAuthenticationBusinessType_10 / Suica画面のパスワードを利用するパターン
        /// <summary>
        /// Type 10 puts the password under suicaOwnerAuthParam together with useScratchpad.
        /// useScratchpad is a plain bool, so it is always written, true or false.
        /// </summary>
        public void SetSuicaPassword(string suicaPassword, bool useScratchpad)
        {
            Header.BusinessType = LoginRequest.BusinessType_10;
            _authentication = new
            {
                suicaOwnerAuthParam = new
                {
                    suicaKeyPassword = suicaPassword,
                    useScratchpad = useScratchpad
                }
            };
        }
        #endregion

        #region SetAuthenticationBusinessType_20 / JRE IDでログインするパターン
        /// <summary>
        /// Type 20 puts the ID and password together inside suicaOwnerAuthParam as evdeNex and
        /// evdeNexPassword.
        /// </summary>
        public void
            SetMyEVDENEX(string myEVDENEX, string myJREPass)
        {
            Header.BusinessType = LoginRequest.BusinessType_20;
            _authentication = new
            {
                suicaOwnerAuthParam = new
                {
                    evdeNex = myEVDENEX,
                    evdeNexPassword = myJREPass
                }
            };
        }
        #endregion

        #region SetAuthenticationBusinessType_30 / ステートカードの次回認証情報(tidAuthTicket)でログインするパターン
        /// <summary>
        /// Type 30 sends a single tidAuthTicket under suicaOwnerAuthParam.
        /// </summary>
        public void SetTIDAuthTicket(string tIDAuthTicket)
        {
            Header.BusinessType = LoginRequest.BusinessType_30;
            _authentication = new
            {
                suicaOwnerAuthParam = new
                {
                    tidAuthTicket = tIDAuthTicket
                }
            };
        }
        #endregion

        #region SetAuthenticationBusinessType_40 / メールアドレスとパスワードを利用するパターン
        /// <summary>
        /// Type 40 places the mail address and the password in two sibling objects,
        /// suicaKeyOwnerAuthMode1 and suicaKeyOwnerAuthMode2, not in one.
        /// </summary>
        public void SetMailAddress(string mailAddress, string suicaPassword)
        {
            Header.BusinessType = LoginRequest.BusinessType_40;
            _authentication = new
            {
                suicaKeyOwnerAuthMode2 = new
                {
                    suicaKeyPassword = suicaPassword
                },
                suicaKeyOwnerAuthMode1 = new
                {
                    mailAddress = mailAddress
                }
            };
        }
        #endregion

        #region SetAuthenticationBusinessType_50 / jreidなしログインAPI(NAKALG04)のワンタイムキーでログインするパターン
        /// <summary>
        /// This sends the same confirmCode.oneTimeKey shape as SetOneTimeKeyWhenEvdenex. Only the
        /// business type, 50 versus 80, tells the two apart.
        /// </summary>
        public void SetOneTimeKey(string oneTimeKey)
        {
            Header.BusinessType = LoginRequest.BusinessType_50;
            _authentication = new
            {
                confirmCode = new
                {
                    oneTimeKey = oneTimeKey
                }
            };
        }

        #endregion

        #region SetAuthenticationBusinessType_90 / jreidなしログインAPI(NAKALG04)のワンタイムキーでログインするパターン(docomo)
        /// <summary>
        /// Type 90 puts the one-time key and the guid in two separate objects. Their member names
        /// already start in lower case, so they are sent exactly as written.
        /// </summary>
        public void SetOneTime90Key(string oneTimeKey, string guid)
        {
            Header.BusinessType = LoginRequest.BusinessType_90;
            _authentication = new
            {
                suicaOwnerAuthModetoCommunicationParam = new
                {
                    oneTimeKey = oneTimeKey
                },
                suicaOwnerAuthMode2_Hoshin = new
                {
                    guid = guid
                }
            };
        }

        #endregion

        #region SetAuthenticationBusinessType_80 / Suica画面のワンタイムキーでログインするパターン
        public void SetOneTimeKeyWhenEvdenex(string oneTimeKey)
        {
            Header.BusinessType = LoginRequest.BusinessType_80;
            _authentication = new
            {
                confirmCode = new
                {
                    oneTimeKey = oneTimeKey
                }
            };
        }
        #endregion

        #region SetAuthenticationBusinessType_60 / jreidなしログイン
        /// <summary>
        /// Type 60 adds the mail address beside the one-time key inside confirmCode.
        /// </summary>
        public void SetOneTimeKeyNonIDm(string mailAddress, string oneTimeKey)
        {
            Header.BusinessType = LoginRequest.BusinessType_60;
            _authentication = new
            {
                confirmCode = new
                {
                    mailAddress = mailAddress,
                    oneTimeKey = oneTimeKey
                }
            };
        }
        #endregion

        public string ToJson()
        {
            Newtonsoft.Json.JsonSerializerSettings settings = new Newtonsoft.Json.JsonSerializerSettings()
            {
                Formatting = Newtonsoft.Json.Formatting.Indented,
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };

            // Only ApiID is forced here. BusinessType comes from the last Set* call, or stays
            // whatever the caller put in Header if none was called.
            Header.ApiID = LoginRequest.APIID;

            return Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new
                {
                    cardList = _cardList.ToArray(),
                    authentication = this._authentication
                }
            }, settings);
        }
    }
}
