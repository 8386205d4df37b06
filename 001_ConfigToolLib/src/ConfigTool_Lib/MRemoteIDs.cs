using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using ConfigTool_Tools;

namespace ConfigTool_Lib
{
    //dieses File unterstuetzt die identifikation der Firmware und die abklaerung ob eine
    //firmware zum aktuell kontaktierten Gerat passt. Da zur Entwicklungszeit noch nicht
    //oder noch nicht vollstaendig alle Geraete und FW-Versionen bekannt sind muss diese klasse
    //flexibel sein in zukunft erweiterbar werden

    //die relevanten IDs sin: MID, PID und FW-Version. Aenderungen der MID und PID sind nicht weiter rlevant
    //es gibt nur eere Geraete oder Geraete mit AVR + XMOS. Wenn beide ausgelesen werden koennen ist also
    //klar zu welchem Geraet die Config-Software verbunden ist.
    //die FW-Version kann sich fuer AVR oder XMOS jeweils aendern. die AVR- oder XMOS MID/PID-kombination ist aber unabhaeangig
    //von den firmwareversionen.

    //somit ist es legitim die FW-Version als DIE "Identifikation" zu sehen
    #region instance-class
    //einzelneinheit fuer ein device Device-instanz, die wird fuer die tatsaechlichen Vergleiche genutzt
    //legt die mID und pID des Geraetes fuest und ueberprueft dann zur Laufzeit, also beim auftreffen auf ein
    //reellesx Geraet ob dessen MID und pID uebereinstimmt


    //wird in der MID-Datei mit abgelegt	
    //die liste der FW-IDs die zu diesem Geraert gehoert (XMOS, AVR...), besonderheit ist, dass die IDs der
    //jeweiligen firmwareteile ebenfalle hier festgelegt werden, also die fwMajor und fwMinor. so kann
    //die firmware wieder eindeitig gemacht werden. XMOS und AVR werden hier nicht mehr abgefragt. wenn eins
    //der beiden fehlt wird die gesamte klasse FirmwareToDeviceMap als fehlendes element angesehen

    public class MRemoteIDs
    {
        #region declaration
        //uni class for all IDs
        public enum Status
        {
            AllOK,
            FirmwareTooOld,
            FirmwareTooNew,
            FirmwareUpdatePossible,
            WrongMIDPID,
            NoFirmwareInfo,
        }
        #endregion

        /// <summary>
        /// Firmware limits for each product ID. An entry whose ProductID is 0xffff applies to every
        /// product.
        /// </summary>
        private List<FirmwareToProductID> fwToProdId;
        /// <summary>
        /// 0xffff means no manufacturer has been set.
        /// </summary>
        private ushort ManufactorId = 0xffff;
        private bool CheckPID_MID = true;
        /// <summary>
        /// The constructor without a manufacturer ID turns off the MID/PID checks.
        /// </summary>
        public MRemoteIDs(List<FirmwareToProductID> fwToProdId)
        {
            this.fwToProdId = fwToProdId;
            CheckPID_MID = false;
            ManufactorId = 0xffff;
        }
        public MRemoteIDs(ushort ManufactorId, List<FirmwareToProductID> fwToProdId, bool CheckMIDPID)
        {
            try
            {
                this.ManufactorId = ManufactorId;
                this.fwToProdId = fwToProdId;
                CheckPID_MID = CheckMIDPID;
            }
            catch (Exception)
            {
                this.ManufactorId = 0xffff;
                this.fwToProdId = new List<FirmwareToProductID>();
            }
        }

        public override string ToString()
        {
            string ret = string.Empty;
            ret += " MID<" + ManufactorId + "> CheckIDs<" + CheckPID_MID + ">";
            foreach (var f in fwToProdId)
            {
                ret += f.ToString();
            }
            return ret;
        }

        #region properties
        public List<FirmwareToProductID> FirmwareToProductId
        {
            get { return fwToProdId; }
        }
        public bool CheckPIDMID
        {
            get { return CheckPID_MID; }
        }
        #endregion
        #region member methods
        /// <summary>
        /// Rules are checked in order: missing ID info, wrong MID or PID, missing limits, then
        /// version range. Device MID and PID are compared only when CheckPID_MID is set.
        /// </summary>
        public Status GetStatus(int FWMajor, int FWMinor, ushort ManufactorId, ushort ProductId, MRemoteProperties.MRDisplay Display)
        {
            //suche productId und passende Displaytypen
            if (CheckPID_MID)
            {
                // When IDs are checked, a wildcard product entry or an unset manufacturer counts
                // as missing info, not as a match.
                if (this.ManufactorId == 0xffff || fwToProdId.Any(f=>f.ProductID==0xffff))
                {
                    return Status.NoFirmwareInfo;
                }
            }
            if (CheckPID_MID)
            {
                if (ManufactorId != this.ManufactorId || fwToProdId.All(f=>f.ProductID!=ProductId))
                    return Status.WrongMIDPID;
            }
            FirmwareToProductID fwId;
            // A wildcard entry takes precedence over an exact product match. This can only happen
            // when checks are off, because the check above rejects it otherwise. Among wildcard
            // entries the one for the remote's display is taken, as for the firmware update; a
            // display without its own entry (unknown) takes the first.
            if (fwToProdId.Any(f => f.ProductID == 0xffff))
            {
                fwId = fwToProdId.Find(f => f.ProductID == 0xffff && f.Display == Display) ?? fwToProdId.Find(f => f.ProductID == 0xffff);
            }
            else
            {
                fwId = fwToProdId.Find(f => f.ProductID == ProductId);
            }
            if (fwId == null)
            {
                //theoretisch sollte das FirmwareInfo-Objekt wenigstens alle FW-Infos zu einer der unterstuetzen 
                //PIDs enthalten. Wenn die letzte PID-abfrage schief laeuft dann ist entweder die liste falsch geladen (falsches XmlFile)
                //oder die Firmwarecompatibility-Datei enthaeltt nicht die korrekte PID.
                //somit gibt es keine maximale Version nd somit ist die funkt. nicht moeglich
                MyDebug.WriteLine(" GetUpdateNeededStatus: Keine minimale/Maximale FW-Version festgelegt");
                return Status.NoFirmwareInfo;
                //keine minimale/max version festgelegt, somit funktioniert der update-test nicht
            }
            
            //die aktuell festgestellte FW-Version ist mindestens gleich der minimalsten fw, dan ist alles OK
            if (FWMajor < fwId.FWMinimumMajor)
            {
                return Status.FirmwareTooOld;                
            }
            else if (FWMajor > fwId.FWCurrentMajor)
            {
                return Status.FirmwareTooNew;
            }
            else if (FWMajor == fwId.FWMinimumMajor && FWMinor < fwId.FWMinimumMinor)
            {
                //major ist gleich, minimale minor-version ist aber ueberschritten
                return Status.FirmwareTooOld;                
            }
            else if (FWMajor == fwId.FWCurrentMajor && FWMinor > fwId.FWCurrentMinor)
            {
                //major ist gleich, maximale minor-version ist aber ueberschritten
                return Status.FirmwareTooNew; 
            }
            else

                //major und minor sind aktuell, somit ist die firmware gut bis auf weiteres
                if (FWMajor == fwId.FWCurrentMajor && FWMinor == fwId.FWCurrentMinor)
                {
                    return Status.AllOK;
                }
            //fw ist vcommen, major und minor vom device stimmen, functions sind weder disabled nochg ibt es neue
            //von daher ist ein Update nicht noetig, die FW steht aber zum Update bereit
            return Status.FirmwareUpdatePossible;

        }
        #endregion
    }
    #endregion
}
