/*
 * Base for key commands: stores an MRKeyValue and the text shown for it. The text starts as the
 * key's enum description, subclasses or callers may replace it, and ToString returns it.
 */
using ConfigTool_Tools;

namespace ConfigTool_Lib.Keys
{
    public class MRCommandBase
    {
        #region member
        protected string keyText;
        protected MRKeyValue key;
        public MRCommandBase(MRKeyValue key)
        {
            this.key = key;
            keyText = EnumUtil.GetMyEnumDescription(this.key);
        }
        #endregion
        #region properties
        public string KeyText
        {
            get { return keyText; }
            set { keyText = value; }
        }

        public override string ToString()
        {
            return keyText;
        }

        public MRKeyValue MRKey
        {
            get { return key; }
            set { key = value; }
        }
        #endregion        
    }
}
