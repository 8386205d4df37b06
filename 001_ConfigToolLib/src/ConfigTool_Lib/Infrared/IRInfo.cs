/*
 * Reads one block of IR codes from device data: a header with a marker, code count, set ID and PWM
 * settings, followed by that many IRCode records. Deserialize builds the PwmInfo first because its
 * frequency divider is passed into every IRCode. Flash addresses come from adding byte offsets
 * within the block to AddressOffset, and Size adds up GetSizeInByte over the codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ConfigTool_Tools;

namespace ConfigTool_Lib.Infrared
{
	public class IRInfo
	{
		private uint irPauseCorrect;
		public UInt32 setOfCodesID;
		public PwmInfo pwmInfo;
		public List<IRCode> irCodes;

		public IRInfo(UInt32 IRPauseCorrect)
		{
			this.irCodes = new List<IRCode>();
			this.setOfCodesID = 0;
			this.pwmInfo = null;
			this.irPauseCorrect = IRPauseCorrect;
		}

		/// <summary>
		/// Size of all codes in bytes
		/// </summary>
		public UInt32 Size
		{
			get
			{
				UInt32 retVal = 0;
				foreach (var item in this.irCodes)
				{
					retVal += item.GetSizeInByte();
				}
				return (retVal);
			}
		}

		/// <summary>
		/// Read set of codes from the device data
		/// </summary>
		/// <returns>Size of the read data, 0 if the block marker is missing</returns>
		public UInt32 Deserialize(byte[] arr, UInt32 AddressOffset, ref int idx)
		{
			UInt16 marker = Tools.GetUshort(arr, ref idx);
			// On a wrong marker idx has still moved past the two marker bytes, and irCodes and
			// pwmInfo are left as they were.
			if (marker != 0xABCD)
			{
				return (0);
			}

			UInt16 codesCount = Tools.GetUshort(arr, ref idx);
			this.setOfCodesID = Tools.GetUint(arr, ref idx);
			byte format = Tools.GetByte(arr, ref idx);
			byte channelPrescaler = Tools.GetByte(arr, ref idx);
			UInt16 onePeriodUS = Tools.GetUshort(arr, ref idx);
			UInt32 pwmPeriod = Tools.GetUint(arr, ref idx);
			UInt32 pwmDutyCycle = Tools.GetUint(arr, ref idx);

			IRCode.IRFormat formatID;
			// Only bytes 1 to 4 map to a format, so RawUnmodulatedCode and RC616ACode never come
			// from device data; any other byte throws.
			switch (format)
			{
			case 1:
				formatID = IRCode.IRFormat.RawOscillatedCode;
				break;
			case 2:
				formatID = IRCode.IRFormat.RC5Code;
				break;
			case 3:
				formatID = IRCode.IRFormat.RC5XCode;
				break;
			case 4:
				formatID = IRCode.IRFormat.RC6Code;
				break;
			default:
				throw new LibException(LibErrorCode.IR_FORMAT_IS_UNRECOGNIZED);
			}

			this.pwmInfo = new PwmInfo(channelPrescaler, onePeriodUS, pwmPeriod, pwmDutyCycle, formatID);
			// The 8 covers the marker, count and set ID (2 + 2 + 4 bytes) that come before the
			// format byte.
			this.pwmInfo.FlashAddress = AddressOffset + 8;

			this.irCodes = new List<IRCode>();
			// The header is 20 bytes, and each record adds 4 plus 2 per word, plus 2 and 2 per
			// toggle word when ToggleOffset is nonzero. For example one code with two repeat pairs
			// and no once words returns 20 + 4 + 8 = 32.
			UInt32 offset = 20;
			for (int n = 0; n < codesCount; n++)
			{
				IRCode code = new IRCode(formatID, this.pwmInfo.GetFrequencyDivider(), arr, ref idx);
				code.FlashAddress = AddressOffset + offset;
				MyDebug.WriteLine(StringLookup.fg(-2096332301) + code.FlashAddress.ToString(StringLookup.fg(-2096329050)));
				this.irCodes.Add(code);

				offset += 4;												//ToggleOffset + sizes
				offset += (UInt32)code.OnceCode.Length * 2;
				offset += (UInt32)code.RepeatCode.Length * 2;
				if (code.ToggleOffset != 0)
				{
					offset += 2;											//Toggle sizes
					offset += (UInt32)code.OnceCodeToggle.Length * 2;
					offset += (UInt32)code.RepeatCodeToggle.Length * 2;
				}
			}
			return (offset);
		}
	}
}
