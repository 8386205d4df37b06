/*
 * A macro step that sends one IR command to an IR device, always with MacroType NoPowerKey, along
 * with a repeat count and a delay. Static methods build the text choices for both values.
 */
using ConfigTool_Lib.Device;
using System.Collections.Generic;
namespace ConfigTool_Lib.Keys
{
	public class MacroIRCommand : MacroCommandBase
	{
		/// <summary>
		/// Bounds for Repeats and Delay. The setters below store values without checking them, so
		/// callers must keep values within these bounds.
		/// </summary>
		public const int MinRepeats = 1;
		public const int MaxRepeats = 15;
		public const int MinDelay = 0;
		public const int MaxDelay = 61;
		private MRIRCommand m_IrCommand;
		private int m_Delay;
		private int m_Repeats = 1;
		public MacroIRCommand(IRDevice irDevice, MRIRCommand irCommand) : base(irDevice, MacroCommandType.IRCommand, MacroCommandBase.MacroType.NoPowerKey)
		{
			this.m_IrCommand = irCommand;
		}
		protected override string getText()
		{
			return m_IrCommand.ToString();
		}
		public IRDevice IrDevice
		{
			get
			{
				// Casts the stored device, so this throws InvalidCastException if Device was set
				// to a non-IRDevice through the base setter.
				return (IRDevice)base.Device;
			}
		}
		public MRIRCommand IrCommand
		{
			get
			{
				return this.m_IrCommand;
			}
			set
			{
				this.m_IrCommand = value;
			}
		}
		public int Repeats
		{
			get
			{
				return this.m_Repeats;
			}
			set
			{
				this.m_Repeats = value;
			}
		}
		public int Delay
		{
			get
			{
				return this.m_Delay;
			}
			set
			{
				this.m_Delay = value;
			}
		}
		public static List<string> RepeatList()
		{
			List<string> list = new List<string>();
			// Yields "1" to "15", so index k holds repeat count k + 1.
			for (int i = 1; i <= MacroIRCommand.MaxRepeats; i++)
			{
				list.Add(i.ToString());
			}
			return list;
		}
		public static List<string> DelayList()
		{
			List<string> list = new List<string>();
			// Two fixed entries come first, then i = 1 to 60 with a suffix, giving 62 entries in
			// all.
			list.Add(StringLookup.fg(-2096331701));
			list.Add(StringLookup.fg(-2096331728));
			for (int i = 1; i < MacroIRCommand.MaxDelay; i++)
			{
				list.Add(i.ToString() + StringLookup.fg(-2096331713));
			}
			return list;
		}
	}
}
