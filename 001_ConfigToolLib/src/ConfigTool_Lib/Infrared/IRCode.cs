/*
 * Holds one infrared command as arrays of 16-bit timing words, built either from hex text or from
 * the binary record that Serialize also writes. Words come in pairs: OnceCode plays once,
 * RepeatCode repeats, and the optional toggle arrays hold an alternate once/repeat pair. Both
 * constructors move a once-only code into the repeat arrays when no repeat or toggle words exist.
 * The text constructor also checks raw formats against timing limits and throws a LibException
 * when they are exceeded. SetNewFrequencyDivider rescales every stored word when the divider
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ConfigTool_Tools;

namespace ConfigTool_Lib.Infrared
{
	public class IRCode
	{
		/// <summary>
		/// The text constructor casts the first four hex digits straight to this type, so an
		/// unlisted value still parses but skips both the timing checks and the format logging in
		/// its switch.
		/// </summary>
		public enum IRFormat : int
		{

			[MyEnumDescription("Raw Code")]
			RawOscillatedCode   = 0x0000,
			[MyEnumDescription("Raw Code")]
			RawUnmodulatedCode  = 0x0100,

			[MyEnumDescription("RC5 Code")]
			RC5Code     = 0x5000,
			[MyEnumDescription("RC5X Code")]
			RC5XCode    = 0x5001,

			[MyEnumDescription("RC6 Code")]
			RC6Code     = 0x6000,
			[MyEnumDescription("RC6 Code")]
			RC616ACode  = 0x616A,
		} ;

		public const float BaseCarrierFrequency_MHz = 4.145146f;
		public IRCode.IRFormat FmtID;
		/// <summary>
		/// A value of 0 means there is no toggle data, so the binary constructor and Serialize skip
		/// the toggle counts and words entirely.
		/// </summary>
		public ushort ToggleOffset; //togleOffset
		private ushort frequencyDivider; //frq divider
		/// <summary>
		/// Sizes count pairs: each unit stands for two ushort words in the matching array, so each
		/// array holds Size * 2 elements.
		/// </summary>
		public byte OnceSize;       //ococeSize
		public byte OnceSizeToggle;       //ococeSizeToggle
		public byte RepeatSize;     //repaetSize
		public byte RepeatSizeToggle;     //repaetSizeToggle
		public ushort[] OnceCode;   //ococeData
		public ushort[] RepeatCode; //repeatData
		public ushort[] OnceCodeToggle;   //ococeData
		public ushort[] RepeatCodeToggle; //repeatData
		private uint flashAddress;

		/// <summary>
		/// Expects fields of four hex digits each, once spaces are removed: format, divider, once
		/// pair count, repeat pair count, then the once words and then the repeat words. For
		/// example "0000 0010 0001 0000 AAAA BBBB" gives format 0, divider 0x0010 and OnceSize 1,
		/// and the patch below then moves those two words into RepeatCode. A string that is too
		/// short throws from Substring.
		/// </summary>
		public IRCode(string IrCode1, string IrCode2)
		{
			IrCode1 = IrCode1.Replace(" ", string.Empty);
			this.FmtID = (IRFormat)(HexParser.hex2num(IrCode1.Substring(0, 4)));
			this.frequencyDivider = HexParser.hex2num(IrCode1.Substring(4, 4));
			UInt16 len = 0;
			// The cast to byte keeps only the low byte of a count above 255.
			this.OnceSize = (byte)HexParser.hex2num(IrCode1.Substring(4 * 2, 4));
			this.RepeatSize = (byte)HexParser.hex2num(IrCode1.Substring(4 * 3, 4));
			// len starts at 2 and grows by 2 for each once and repeat word, and it becomes
			// ToggleOffset when a toggle string is given; for example OnceSize 1 and RepeatSize 2
			// give six words and len 14.
			len += 2;
			
			this.OnceCode = new UInt16[this.OnceSize * 2];
			this.RepeatCode = new UInt16[this.RepeatSize * 2];


			int offset = 4 * 4;
			for (int i = 0; i < this.OnceSize * 2; i++)
			{
				this.OnceCode[i] = HexParser.hex2num(IrCode1.Substring(offset, 4));
				len += 2;
				offset += 4;
			}

			for (int i = 0; i < this.RepeatSize * 2; i++)
			{
				this.RepeatCode[i] = HexParser.hex2num(IrCode1.Substring(offset, 4));
				len += 2;
				offset += 4;
			}

			// Any non-empty second string turns on toggle data; its first two fields (format and
			// divider) are skipped and never compared with those of the first string.
			if (IrCode2 != string.Empty)
			{
				IrCode2 = IrCode2.Replace(" ", "");
				this.ToggleOffset = len;
				this.OnceSizeToggle = (byte)HexParser.hex2num(IrCode2.Substring(4 * 2, 4));
				this.RepeatSizeToggle = (byte)HexParser.hex2num(IrCode2.Substring(4 * 3, 4));


				this.OnceCodeToggle = new UInt16[this.OnceSizeToggle * 2];
				this.RepeatCodeToggle = new UInt16[this.RepeatSizeToggle * 2];
				offset = 4 * 4;
				for (int i = 0; i < this.OnceSizeToggle * 2; i++)
				{
					this.OnceCodeToggle[i] = HexParser.hex2num(IrCode2.Substring(offset, 4));
					offset += 4;
				}

				for (int i = 0; i < this.RepeatSizeToggle * 2; i++)
				{
					this.RepeatCodeToggle[i] = HexParser.hex2num(IrCode2.Substring(offset, 4));
					offset += 4;
				}
			}
			else
			{//Only once
				// Using empty arrays rather than null keeps the Length checks in the patch, the
				// timing loops and SetNewFrequencyDivider working.
				this.ToggleOffset = 0;
				this.OnceSizeToggle = 0;
				this.RepeatSizeToggle = 0;
				this.OnceCodeToggle = new UInt16[0];
				this.RepeatCodeToggle = new UInt16[0];
			}

			//Patch	old	'Toggle'	GXP900	Remote
			if (this.OnceCode.Length > 0 && this.RepeatCode.Length == 0 && this.OnceCodeToggle.Length == 0 && this.RepeatCodeToggle.Length == 0)
			{
				// After the move OnceSize is 0 and RepeatSize holds the old once count, so
				// Serialize writes these words as repeat words.
				this.RepeatCode = new UInt16[this.OnceCode.Length];
				this.OnceCode.CopyTo(this.RepeatCode, 0);
				this.RepeatSize = this.OnceSize;
				this.OnceCode = new UInt16[0];
				this.OnceSize = 0;
			}

			switch (this.FmtID)
			{
			case IRFormat.RawOscillatedCode:
			case IRFormat.RawUnmodulatedCode:
				{
					// dSingleUSMicroseconds works out to divider / BaseCarrierFrequency_MHz
					// microseconds per word unit; for example a divider of 100 gives about 24.12
					// us, so a word of 1000 lasts about 24,125 us.
					float dTimePerBit = BaseCarrierFrequency_MHz / (this.frequencyDivider);
					float dSingleUSMicroseconds = 1.0f / (dTimePerBit);
					uint onceMS = 0;
					uint repeatMS = 0;
					uint onceToggleMS = 0;
					uint repeatToggleMS = 0;
					// Limits are in microseconds: a throw follows for any single word above
					// 800,000, any one array totalling over 2,000,000, or once plus repeat (or the
					// two toggle arrays) totalling over 3,800,000. The sums named MS hold
					// microseconds, and the messages divide them by 1000 to show ms.
					int minGuardPause = 800000;
					int maxPauseGuard = 2000000;
					int maxPauseGuard2 = 3800000;

					foreach (var oneOnce in this.OnceCode)
					{
						float iVal = oneOnce * dSingleUSMicroseconds;
						if (iVal > minGuardPause)
						{
							throw new LibException(LibErrorCode.IR_IS_TIMING_ERROR, "Wrong code timing found! In 'Once' array element: {0} (time {1} us)", oneOnce, iVal);
						}
						// Each duration is cut to whole microseconds before it is added.
						onceMS += (uint)iVal;
					}

					foreach (var oneRepeat in this.RepeatCode)
					{
						float iVal = oneRepeat * dSingleUSMicroseconds;
						if (iVal > minGuardPause)
						{
							throw new LibException(LibErrorCode.IR_IS_TIMING_ERROR, "Wrong code timing found! In 'Repeat' array element: {0} (time {1} us)", oneRepeat, iVal);
						}
						repeatMS += (uint)iVal;
					}
					foreach (var oneOnce in this.OnceCodeToggle)
					{
						float iVal = oneOnce * dSingleUSMicroseconds;
						if (iVal > minGuardPause)
						{
							throw new LibException(LibErrorCode.IR_IS_TIMING_ERROR, "Wrong code timing found! In 'Once Toggle' array element: {0} (time {1} us)", oneOnce, iVal);
						}
						onceToggleMS += (uint)iVal;
					}

					foreach (var oneRepeat in this.RepeatCodeToggle)
					{
						float iVal = oneRepeat * dSingleUSMicroseconds;
						if (iVal > minGuardPause)
						{
							throw new LibException(LibErrorCode.IR_IS_TIMING_ERROR, "Wrong code timing found! In 'Repeat Toggle' array element: {0} (time {1} us)", oneRepeat, iVal);
						}
						repeatToggleMS += (uint)iVal;
					}

					if (onceMS > maxPauseGuard)
					{
						throw new LibException(LibErrorCode.IR_IS_TIMING_ERROR_GUARD_TIME, "Guard timings (1)! Array element 'Once:' time {0} ms (max {1} ms)", onceMS / 1000, maxPauseGuard / 1000);
					}

					if (repeatMS > maxPauseGuard)
					{
						throw new LibException(LibErrorCode.IR_IS_TIMING_ERROR_GUARD_TIME, "Guard timings (2)! Array element 'Repeat:' time {0} ms (max {1} ms)", repeatMS / 1000, maxPauseGuard / 1000);
					}

					if (onceToggleMS > maxPauseGuard)
					{
						throw new LibException(LibErrorCode.IR_IS_TIMING_ERROR_GUARD_TIME, "Guard timings (3)! Array element 'Once Toggle:' time {0} ms (max {1} ms)", onceToggleMS / 1000, maxPauseGuard / 1000);
					}


					if (repeatToggleMS > maxPauseGuard)
					{
						throw new LibException(LibErrorCode.IR_IS_TIMING_ERROR_GUARD_TIME, "Guard timings (4)! Array element 'Repeat Toggle:' time {0} ms (max {1} ms)", repeatToggleMS / 1000, maxPauseGuard / 1000);
					}

					if ((onceMS + repeatMS) > maxPauseGuard2)
					{
						throw new LibException(LibErrorCode.IR_IS_TIMING_ERROR_GUARD_TIME, "Guard timings (5)! Array elements 'Once+Repeat:' time {0} ms (max {1} ms)", (onceMS + repeatMS) / 1000, maxPauseGuard2 / 1000);
					}

					if ((onceToggleMS + repeatToggleMS) > maxPauseGuard2)
					{
						throw new LibException(LibErrorCode.IR_IS_TIMING_ERROR_GUARD_TIME, "Guard timings (6)! Array elements 'Once Toggle+Repeat Toggle:' time {0} ms (max {1} ms)", (onceToggleMS + repeatToggleMS) / 1000, maxPauseGuard2 / 1000);
					}

					MyDebug.WriteLine("F:{0} us, onceMS:{1} ms, repeatMS:{2} ms, onceToggleMS:{3} ms, repeatToggleMS:{4} ms",
						dTimePerBit * 1000,
						onceMS / 1000,
						repeatMS / 1000,
						onceToggleMS / 1000,
						repeatToggleMS / 1000
						);

				}
				break;

			case IRFormat.RC5Code:
			case IRFormat.RC5XCode:
			case IRFormat.RC6Code:
			case IRFormat.RC616ACode:
				MyDebug.WriteLine("Format: "+EnumUtil.GetMyEnumDescription(FmtID));
				break;
			}

		}

		/// <summary>
		/// Reads the record that Serialize writes and moves idx past it: toggle offset, once and
		/// repeat pair counts as single bytes, then the words. The format and divider come from the
		/// caller because the record does not carry them, and no timing checks run here.
		/// </summary>
		public IRCode(IRFormat FormatID, UInt16 FrequencyDivider, byte[] array, ref int idx)
		{
			this.FmtID = FormatID;
			this.frequencyDivider = FrequencyDivider;
			this.ToggleOffset = Tools.GetUshort(array, ref idx);
			this.OnceSize = Tools.GetByte(array, ref idx);
			this.RepeatSize = Tools.GetByte(array, ref idx);

			this.OnceCode = new UInt16[this.OnceSize * 2];
			for (int i = 0; i < this.OnceSize * 2; i++)
			{
				this.OnceCode[i] = Tools.GetUshort(array, ref idx);
			}
			this.RepeatCode = new UInt16[this.RepeatSize * 2];
			for (int i = 0; i < this.RepeatSize * 2; i++)
			{
				this.RepeatCode[i] = Tools.GetUshort(array, ref idx);
			}

			// The toggle offset only decides whether toggle counts and words follow; its value is
			// never used to seek.
			if (this.ToggleOffset != 0)
			{
				this.OnceSizeToggle = Tools.GetByte(array, ref idx);
				this.RepeatSizeToggle = Tools.GetByte(array, ref idx);

				this.OnceCodeToggle = new UInt16[this.OnceSizeToggle * 2];
				for (int i = 0; i < this.OnceSizeToggle * 2; i++)
				{
					this.OnceCodeToggle[i] = Tools.GetUshort(array, ref idx);
				}
				this.RepeatCodeToggle = new UInt16[this.RepeatSizeToggle * 2];
				for (int i = 0; i < this.RepeatSizeToggle * 2; i++)
				{
					this.RepeatCodeToggle[i] = Tools.GetUshort(array, ref idx);
				}
			}
			else
			{
				this.ToggleOffset = 0x0000;
				OnceSizeToggle = 0;
				RepeatSizeToggle = 0;
				OnceCodeToggle = new UInt16[0];
				RepeatCodeToggle = new UInt16[0];
			}

			//Patch	old	'Toggle'	GXP900	Remote
			if (this.OnceCode.Length > 0 && this.RepeatCode.Length == 0 && this.OnceCodeToggle.Length == 0 && this.RepeatCodeToggle.Length == 0)
			{
				this.RepeatCode = new UInt16[this.OnceCode.Length];
				this.OnceCode.CopyTo(this.RepeatCode, 0);
				this.RepeatSize = this.OnceSize;
				this.OnceCode = new UInt16[0];
				this.OnceSize = 0;
			}
		}

		public ushort FrequencyDivider
		{
			get
			{
				return this.frequencyDivider;
			}
		}

		/// <summary>
		/// Counts the 4-byte header and 4 bytes per once or repeat pair; toggle counts and words
		/// are not included. For example OnceSize 1 and RepeatSize 2 give 4 + 4 + 8 = 16.
		/// </summary>
		public UInt32 GetSizeInByte()
		{
			UInt32 retVal = 0;

			retVal = ((UInt32)(this.OnceSize) * 2 * 2);				//OnceSize * 2 * 2 byte
			retVal += ((UInt32)(this.RepeatSize) * 2 * 2);			//RepeatSize * 2 * 2 byte

			retVal += 4;			//Formatting data

			return (retVal);
		}

		/// <summary>
		/// Serialize information about IR code (one element) that should send to MR
		/// </summary>
		public byte[] Serialize()
		{
			// Writes fields in the order the binary constructor reads them: toggle offset, the two
			// counts, once words, repeat words, and then the toggle block only when the offset is
			// nonzero.
			List<byte> arr = new List<byte>();

			arr.AddRange(Tools.GetBytes(this.ToggleOffset));
			arr.Add(this.OnceSize);
			arr.Add(this.RepeatSize);

			foreach (var item in this.OnceCode)
			{
				arr.AddRange(Tools.GetBytes(item));
			}
			foreach (var item in this.RepeatCode)
			{
				arr.AddRange(Tools.GetBytes(item));
			}

			if (this.ToggleOffset != 0)
			{
				arr.Add(this.OnceSizeToggle);
				arr.Add(this.RepeatSizeToggle);
				foreach (var item in this.OnceCodeToggle)
				{
					arr.AddRange(Tools.GetBytes(item));
				}
				foreach (var item in this.RepeatCodeToggle)
				{
					arr.AddRange(Tools.GetBytes(item));
				}
			}
			
			return (arr.ToArray());
		}

		/// <summary>
		/// Compares the counts, then each word, then the format; the divider and toggle data are
		/// not compared, and a null argument throws.
		/// </summary>
		public bool DataEquals(IRCode code)
		{
			if (this.OnceSize != code.OnceSize)
			{
				return (false);
			}
			if (this.RepeatSize != code.RepeatSize)
			{
				return (false);
			}
			for (int i = 0; i < this.OnceCode.Length; i++)
			{
				if (this.OnceCode[i] != code.OnceCode[i])
				{
					return (false);
				}
			}
			for (int i = 0; i < this.RepeatCode.Length; i++)
			{
				if (this.RepeatCode[i] != code.RepeatCode[i])
				{
					return (false);
				}
			}

			if (this.FmtID != code.FmtID)
			{
				return (false);
			}

			return (true);
		}

		/// <summary>
		/// Keeps each word's duration while the divider changes: the two coefficients reduce to
		/// word * old / new, cut to an integer. For example going from 100 to 200 turns a word of
		/// 1000 into about 500, because float rounding can lose a unit. frequencyDivider must still
		/// hold the old value during the loops, so it is set last.
		/// </summary>
		public void SetNewFrequencyDivider(ushort divider)
		{
			
			float signalCarrier = BaseCarrierFrequency_MHz / (this.frequencyDivider);
			float newSignalCarrier = BaseCarrierFrequency_MHz / (divider);

			float dCoeff = 1.0f / signalCarrier;
			float dCoeff_new = 1.0f / newSignalCarrier;



			for (int i = 0; i < this.OnceCode.Length; i++)
			{
				float val = this.OnceCode[i] * dCoeff;
				this.OnceCode[i] = (UInt16)((val) / dCoeff_new);
			}

			for (int i = 0; i < this.RepeatCode.Length; i++)
			{
				float val = this.RepeatCode[i] * dCoeff;
				this.RepeatCode[i] = (UInt16)((val) / dCoeff_new);
			}

			for (int i = 0; i < this.OnceCodeToggle.Length; i++)
			{
				float val = this.OnceCodeToggle[i] * dCoeff;
				this.OnceCodeToggle[i] = (UInt16)((val) / dCoeff_new);
			}

			for (int i = 0; i < this.RepeatCodeToggle.Length; i++)
			{
				float val = this.RepeatCodeToggle[i] * dCoeff;
				this.RepeatCodeToggle[i] = (UInt16)((val) / dCoeff_new);
			}

			this.frequencyDivider = divider;
		}

		#region Interactive	functionality

		
		/// <summary>
		/// Flash Address
		/// </summary>
		public uint FlashAddress
		{
			// IRInfo.Deserialize sets this to the record's position, by adding the record's offset
			// in the block to the block's address.
			get { return (flashAddress); }
			set { flashAddress = value; }
		}

		/// <summary>
		/// Shows the format description and the four counts, but not the words.
		/// </summary>
		public override string ToString()
		{
			string s = String.Empty;
			s = "Format: " + EnumUtil.GetMyEnumDescription(this.FmtID) + " Toggle_offset: " + this.ToggleOffset;
			s += " OnceSize: " + this.OnceSize + " OnceSizeToggle: " + this.OnceSizeToggle + " RepeatSize: " + this.RepeatSize + " RepeatSizeToggle: " + this.RepeatSizeToggle;
			return (s);
		}

		#endregion

	}
	



}
