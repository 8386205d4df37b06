/*
 * Base for one step of a macro, storing the target device and a power-key MacroType. ToString
 * returns overrideText when a subclass has set it to a non-empty value, and otherwise the
 * subclass's getText result.
 */
using ConfigTool_Lib.Device;
using ConfigTool_Tools;
namespace ConfigTool_Lib.Keys
{
	public abstract class MacroCommandBase
	{
		/// <summary>
		/// The numeric values are fixed; PowerToggleKey's 192 equals PowerOnKey's 64 combined with
		/// PowerOffKey's 128.
		/// </summary>
		public enum MacroType
		{
			[MyEnumDescription("No Power")]
			NoPowerKey,
			[MyEnumDescription("Power On")]
			PowerOnKey = 64,
			[MyEnumDescription("Power Off")]
			PowerOffKey = 128,
			[MyEnumDescription("Power Toggle")]
			PowerToggleKey = 192
		}
		private DeviceBase m_Device;
		
		protected string overrideText = string.Empty;
		private MacroCommandBase.MacroType m_Type;

		public MacroCommandBase(DeviceBase dev, MacroCommandType commandType, MacroCommandBase.MacroType type)
		{
			this.m_Device = dev;
			this.m_Type = type;
		}

		/// <summary>
		/// Copies the device reference, so the copy and the source point to the same DeviceBase
		/// object.
		/// </summary>
		public MacroCommandBase(MacroCommandBase cmd)
		{
			this.m_Device = cmd.m_Device;
			this.overrideText = cmd.overrideText;
			this.m_Type = cmd.m_Type;
		}

		public DeviceBase Device
		{
			get
			{
				return this.m_Device;
			}
			set
			{
				this.m_Device = value;
			}
		}

		public override string ToString()
		{
			if (this.overrideText != string.Empty)
			{
				return this.overrideText;
			}
			return this.getText();
		}

		protected abstract string getText();

		public MacroCommandBase.MacroType Type
		{
			get
			{
				return this.m_Type;
			}
		}
	}
}
