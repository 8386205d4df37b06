/*
 * One keymap entry: an MRKey value and its function strings. XmlSerializer uses the empty
 * constructor.
 */
namespace ConfigTool_Lib.Keys
{
	public class IRKeymapData
	{
		public MRKeyValue MRKey;

		public string[] Functions;

		public IRKeymapData()
		{
		}

		public IRKeymapData(MRKeyValue MRKey, string[] Functions)
		{
			this.MRKey = MRKey;
			this.Functions = Functions;
		}
	}
}
