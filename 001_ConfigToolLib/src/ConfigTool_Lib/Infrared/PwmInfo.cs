/*
 * Holds the timer settings (prescaler exponent, period, duty cycle) that produce an IR carrier and
 * converts between them and a frequency. GeneratePWMInfo tries prescalers 2^0 to 2^10 against a
 * 16,500,000 base and keeps the one whose integer period gives the frequency closest to the
 * request. It then fills in the duty cycle for the format. GetFrequencyDivider runs the same
 * division the other way, and IRInfo passes its result to every IRCode.
 */
using System;
using System.Collections.Generic;
using ConfigTool_Tools;

namespace ConfigTool_Lib.Infrared
{
	public class PwmInfo
	{
		#region Static const

		private uint flashAddress;

		public const ushort FREQUENCY_RC5 = 36044;
		public const ushort FREQUENCY_RC5x = 36044;
		public const ushort FREQUENCY_RC6 = 36044;

		#endregion




		#region	Variables V2

		public byte channelPrescaler;
		public UInt16 onePeriodUS;
		public UInt32 pwmPeriod;
		public UInt32 pwmDutyCycle;

		public IRCode.IRFormat formatID;

		#endregion

		/// <summary>
		/// Candidates whose period came out as 0 keep these all-ones values, but the selection step
		/// never returns them.
		/// </summary>
		private PwmInfo()
		{
			channelPrescaler = 0xFF;
			onePeriodUS = 0xFFFF;
			pwmPeriod = 0xFFFFFFFF;
			pwmDutyCycle = 0xFFFFFFFF;
			this.formatID = IRCode.IRFormat.RawOscillatedCode;
		}

		public PwmInfo(byte channelPrescaler, UInt16 onePeriodUS, UInt32 pwmPeriod, UInt32 pwmDutyCycle, IRCode.IRFormat formatId)
		{
			this.channelPrescaler = channelPrescaler;
			this.onePeriodUS = onePeriodUS;
			this.pwmPeriod = pwmPeriod;
			this.pwmDutyCycle = pwmDutyCycle;
			this.formatID = formatId;
		}

		/// <summary>
		/// Computes 16,500,000 / 2^prescaler / pwmPeriod with integer division; for example
		/// prescaler 0 and period 434 give 38018.
		/// </summary>
		public UInt16 GetFrequencyDivider()
		{
			const UInt32 BASE_FREQUENCY = 16500000;
			UInt16 dwA;
			UInt16 uiB;
			dwA = (UInt16)Math.Pow(2d, channelPrescaler);
			uiB = (UInt16)(BASE_FREQUENCY / dwA / pwmPeriod);
			return (uiB);
		}

		/// <summary>
		/// Format and flash address are not compared.
		/// </summary>
		public bool DataEquals(PwmInfo info)
		{
			if (this.channelPrescaler != info.channelPrescaler)
			{
				return (false);
			}
			if (this.onePeriodUS != info.onePeriodUS)
			{
				return (false);
			}
			if (this.pwmPeriod != info.pwmPeriod)
			{
				return (false);
			}
			if (this.pwmDutyCycle != info.pwmDutyCycle)
			{
				return (false);
			}
			return (true);
		}

		#region	Static methods

		

		/// <summary>
		/// Генерация информации ШИМ для интеллектуального иммобилайзера
		/// </summary>
		/// <param name="formatID">Формат кода</param>
		/// <param name="signalCarrierFrequency">Несущая частота сигнала</param>
		/// <returns>Объект PWM</returns>
		public static PwmInfo GeneratePWMInfo(IRCode.IRFormat formatID, UInt32 signalCarrierFrequency)
		{
			UInt16 u16OPer;

			List<PwmInfo> oPwmArray = new List<PwmInfo>();

			double dByte = 1.0 / signalCarrierFrequency;

			List<uint> uIBase = new List<uint>();


			switch (formatID)
			{
			case IRCode.IRFormat.RawOscillatedCode:
			case IRCode.IRFormat.RawUnmodulatedCode:
				{
					// For raw formats this is 1e9 / frequency, cut to an integer, so 38000 gives
					// 26315; the RC formats store 0.
					u16OPer = (UInt16)(dByte * 1000 * 1000 * 1000);
				}
				break;
			case IRCode.IRFormat.RC5Code:
			case IRCode.IRFormat.RC5XCode:
			case IRCode.IRFormat.RC6Code:
			case IRCode.IRFormat.RC616ACode:
				{
					u16OPer = 0;
				}
				break;

			default:
				throw new	LibException(LibErrorCode.FORMAT_ID_CORRUPTED);
				
			}


			for (byte i = 0; i < 11; i++)
			{
				UInt16 uiA = (UInt16)Math.Pow(2d, i);
				// Integer division at each step: for 38000, i = 0 gives 434 and reaches 16,500,000
				// / 434 = 38018, and i = 1 gives 217 and reaches the same 38018.
				UInt32 dwB = (UInt32)(16500000 / uiA / signalCarrierFrequency);
				UInt32 dwC = GetDutyCycle(formatID, dwB);
				PwmInfo oPWM = new PwmInfo();
				if (dwB != 0)
				{
					oPWM.channelPrescaler = i;
					oPWM.onePeriodUS = u16OPer;
					oPWM.pwmPeriod = dwB; //value at ARR
					oPWM.pwmDutyCycle = dwC; //Direct value

					uIBase.Add((UInt32)(16500000 / uiA / dwB));
					oPWM.formatID = formatID;
				}
				else
				{
					// A zero period is flagged here so the selection skips it; both lists keep 11
					// entries that line up by index.
					uIBase.Add(0xFFFFFFFF);
				}

				oPwmArray.Add(oPWM);
			}

			return GeneratePWMInfo(oPwmArray, uIBase, signalCarrierFrequency);
		}

		/// <summary>
		/// Расчёт коэффициента заполнения
		/// </summary>
		/// <param name="formatID">Формат протокола</param>
		/// <param name="pwmPeriod">Период ШИМ</param>
		/// <returns>Коэффициент заполнения</returns>
		private static UInt32 GetDutyCycle(IRCode.IRFormat formatID, UInt32 pwmPeriod)
		{
			// Duty is a share of the period, cut to an integer: 25% for RC5 and 50% for the other
			// formats, so a period of 434 gives 108 for RC5 and 217 otherwise.
			switch (formatID)
			{
			case IRCode.IRFormat.RawOscillatedCode:
			case IRCode.IRFormat.RawUnmodulatedCode:
				{
					return (UInt32)(pwmPeriod * 0.5);
				}
			case IRCode.IRFormat.RC5Code:
				{
                    return (UInt32)(pwmPeriod * 0.25);
				}
			case IRCode.IRFormat.RC5XCode:
				{
					return (UInt32)(pwmPeriod * 0.5);
				}
			case IRCode.IRFormat.RC6Code:
			case IRCode.IRFormat.RC616ACode:
				{
					return (UInt32)(pwmPeriod * 0.5);
				}
			}
			throw new LibException(LibErrorCode.FORMAT_ID_CORRUPTED);
		}

		/// <summary>
		/// Расчёт коэффициетов CCR и ARR для L051/052
		/// </summary>
		private static PwmInfo GeneratePWMInfo(List<PwmInfo> oPwmArray, List<UInt32> uIBase, UInt32 signalCarrierFrequency)
		{
			// Keeps the smallest absolute error, and the strict < keeps the lowest prescaler on
			// ties, so in the 38000 example i = 0 wins. The error is held as a short.
			byte u8Best = 0;
			short u16Best = Int16.MaxValue;

			for (byte i = 0; i < 11; i++)
			{
				if (uIBase[i] != 0xFFFFFFFF)
				{
					short u16Result = (short)(uIBase[i] - signalCarrierFrequency);
					if (u16Result < 0)
					{
						u16Result *= -1;
					}

					if (u16Result < u16Best)
					{
						u16Best = u16Result;
						u8Best = i;
					}
				}
			}

			// Throws when no candidate was accepted, for instance when the requested frequency is
			// above 16,500,000 and every period is 0.
			if (u16Best != Int16.MaxValue)
			{
				return (oPwmArray[u8Best]);
			}
			else
			{
				throw	new LibException(LibErrorCode.SIG_FREQUENCY_IS_TOO_HIGH);
			}
			
		}

		#endregion



		#region Interactive	functionality

		/// <summary>
		/// Flash Address
		/// </summary>
		public uint FlashAddress
		{
			get { return (flashAddress); }
			set { flashAddress = value; }
		}
		#endregion
	}
}
