/*
 * Pairs a firmware name with a product ID and a display type. It splits the current and minimum
 * firmware version strings into numeric major and minor parts once, at construction.
 */
using System;
using ConfigTool_Lib;





namespace ConfigTool_Lib
{
    public class FirmwareToProductID
    {
        public MRemoteProperties.MRDisplay Display;
        public string Firmware = String.Empty;
        public string FWCurrent = String.Empty;
        public string FWMinimum = String.Empty;
        public int FWMinimumMajor, FWMinimumMinor, FWCurrentMajor, FWCurrentMinor;
        public UInt16 ProductID = 0xFFFF; //Product ID der betreffenden Firmware.

        public FirmwareToProductID(MRemoteProperties.MRDisplay Display, UInt16 ProductID, string Firmware, string FWCurrent, string FWMinimum)
        {
            this.Firmware = Firmware;
            this.FWCurrent = FWCurrent;
            this.FWMinimum = FWMinimum;
            this.ProductID = ProductID;
            this.Display = Display;
            // The do/while(false) block runs exactly once.
            do
            {
                char[] delimiters = new char[] { '.' };
                string[] values;
                string[] values2;

                // "2.15" gives major 2 and minor 15. A string with no dot or with more than one
                // dot gives 0.0. A part that is not a number makes Int32.Parse throw.
                values = FWMinimum.Split(delimiters);
                values2 = FWCurrent.Split(delimiters);
                if (values.Length == 2)
                {
                    this.FWMinimumMajor = Int32.Parse(values[0]);
                    this.FWMinimumMinor = Int32.Parse(values[1]);
                }
                else
                {
                    this.FWMinimumMajor = 0;
                    this.FWMinimumMinor = 0;
                }
                if (values2.Length == 2)
                {
                    this.FWCurrentMajor = Int32.Parse(values2[0]);
                    this.FWCurrentMinor = Int32.Parse(values2[1]);
                }
                else
                {
                    this.FWCurrentMajor = 0;
                    this.FWCurrentMinor = 0;
                }
            } while (false);
        }

        public override string ToString()
        {
            // Emits the parsed versions rather than the raw strings, so "2.05" prints as 2.5.
            string s="{Firmware: " + Firmware +
                "\r\n,MinFWVersion: " + FWMinimumMajor + "." + FWMinimumMinor +
                ",FWVersion: " + FWCurrentMajor + "." + FWCurrentMinor +
                "\r\n,ProdId=" + ProductID +
                ",Display: " + Display +
                "\r\n}";
            return s;
        }
    }
}
