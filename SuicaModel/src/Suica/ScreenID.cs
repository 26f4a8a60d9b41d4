/*
 * Attribute that holds up to three ID parts for a screen and joins them into one screen identifier
 * string.
 */
namespace Suica
{
    /// <summary>
    /// 画面IDを指定するアトリビュート。
    /// 用法
    ///     [ScreenID(feature: "I001", scene: "001", subScene: "001")]
    ///     public class FooFragment: Fragment
    ///     {}
    /// </summary>
    public class ScreenIDAttribute: System.Attribute
    {

        private string _featureID;
        private string _sceneID;
        private string _subSceneID;

        public ScreenIDAttribute(string featureID, string sceneID = null, string subSceneID = null){
            this._featureID = featureID;
            this._sceneID = sceneID;
            this._subSceneID = subSceneID;
        }

        /// <summary>
        /// Each missing part shortens the result: no feature gives "", no scene gives the bare
        /// feature with no prefix, no sub-scene gives ADSC_I001_001 for feature I001 and scene 001,
        /// and all three give ADSC_I001_001_001.
        /// </summary>
        public string ScreenID(){
            if(string.IsNullOrEmpty(this._featureID)){
                return "";
            }
            if(string.IsNullOrEmpty(this._sceneID)){
                return this._featureID;
            }
            if(string.IsNullOrEmpty(this._subSceneID)){
                return "ADSC_" + this._featureID + "_" + this._sceneID;
            }
            return $"ADSC_{this._featureID}_{this._sceneID}_{this._subSceneID}";
        }
    }
}
