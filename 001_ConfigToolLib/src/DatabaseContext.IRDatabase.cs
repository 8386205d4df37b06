using System;
using System.Collections.Generic;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Infrared;
using ConfigTool_Lib.Keys;

/// <summary>
/// The IR database (schema: ConfigTool_Lib/Database/IRDatabase.sql): brands, their types, the
/// devices of a type and the code set of a device. The system and the user database are both
/// read, the system database first; the lists leave out what IRDatabaseDeviceMask hides.
/// </summary>
internal sealed partial class DatabaseContext {
    /// <summary>
    /// Brand, type and device names, set of codes id, format and PWM data of a device's code set.
    /// </summary>
    private const string CodeSetQuery =
        "SELECT Brands.Name, Types.Name, Devices.Name, CodeSets.SetOfCodes, CodeSets.Format, " +
        "CodeSets.ChannelPrescaler, CodeSets.OnePeriodUS, CodeSets.PwmPeriod, CodeSets.PwmDutyCycle " +
        "FROM Devices JOIN Types ON Types.TypeID = Devices.TypeID JOIN Brands ON Brands.BrandID = Types.BrandID " +
        "JOIN CodeSets ON CodeSets.SetOfCodes = Devices.SetOfCodes ";

    /// <summary>
    /// All brands.
    /// </summary>
    public List<string> GetMRDatabase() {
        List<string> brands = this.queryNames("SELECT Name FROM Brands", new Dictionary<string, object>());
        List<string> masked = IRDatabaseDeviceMask.GetMaskedBrands();
        brands.RemoveAll(delegate (string b) { return masked.Contains(b); });
        return brands;
    }

    /// <summary>
    /// The types of a brand.
    /// </summary>
    public List<string> GetMRDatabase(string brand) {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("@brand", brand);
        List<string> types = this.queryNames("SELECT Types.Name FROM Types JOIN Brands ON Brands.BrandID = Types.BrandID WHERE Brands.Name = @brand", parameters);
        List<string> masked = IRDatabaseDeviceMask.GetMaskedTypes(brand);
        types.RemoveAll(delegate (string t) { return masked.Contains(t); });
        return types;
    }

    /// <summary>
    /// The devices of a type of a brand.
    /// </summary>
    public List<string> GetMRDatabase(string brand, string type) {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("@brand", brand);
        parameters.Add("@type", type);
        List<string> devices = this.queryNames("SELECT Devices.Name FROM Devices JOIN Types ON Types.TypeID = Devices.TypeID JOIN Brands ON Brands.BrandID = Types.BrandID WHERE Brands.Name = @brand AND Types.Name = @type", parameters);
        List<string> masked = IRDatabaseDeviceMask.GetMaskedDevices(brand, type);
        devices.RemoveAll(delegate (string d) { return masked.Contains(d); });
        return devices;
    }

    /// <summary>
    /// A new IR device from the code set of the device; null when no database knows the device.
    /// Its IRInfo is added to irInfos.
    /// </summary>
    public IRDevice CreateNewIR(string name, string brand, string type, string device, ref List<IRInfo> irInfos) {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("@brand", brand);
        parameters.Add("@type", type);
        parameters.Add("@device", device);
        foreach (ConfigTool_Lib.Database.Database db in this.databases()) {
            List<string[]> rows = db.Query(CodeSetQuery + "WHERE Brands.Name = @brand AND Types.Name = @type AND Devices.Name = @device", parameters);
            if (rows.Count > 0) {
                return this.buildInfraredDevice(name, rows[0], db, ref irInfos);
            }
        }
        return null;
    }

    /// <summary>
    /// An IR device of a project: the codes come from the database by the set of codes, the keys
    /// as the project maps them (Main the main function, Map the mapped one). Brand, type and
    /// model are those of the first device with this set of codes. Null when no database knows the
    /// set of codes.
    /// </summary>
    public IRDevice CreateInfraredDevice(string name, uint setOfCodes, List<ProjFunctionMap> mapping, ref List<IRInfo> irInfos) {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("@setOfCodes", setOfCodes);
        foreach (ConfigTool_Lib.Database.Database db in this.databases()) {
            List<string[]> rows = db.Query(CodeSetQuery + "WHERE CodeSets.SetOfCodes = @setOfCodes LIMIT 1", parameters);
            if (rows.Count > 0) {
                IRDevice irDevice = this.buildInfraredDevice(name, rows[0], db, ref irInfos);
                List<MRCommandBase> commands = new List<MRCommandBase>();
                foreach (ProjFunctionMap map in mapping) {
                    IRFunction main = irDevice.GetIRFunctionFromName(map.Main);
                    IRFunction mapped = irDevice.GetIRFunctionFromName(map.Map);
                    // A key whose functions the code set does not have stays unmapped.
                    if (main == null && mapped == null) {
                        continue;
                    }
                    MRIRCommand command = new MRIRCommand(map.Key, main != null ? new IRFunctionMap(irDevice, main) : null);
                    if (mapped != null) {
                        command.MappedFunction = new IRFunctionMap(irDevice, mapped);
                    }
                    commands.Add(command);
                }
                irDevice.SetFunctions(commands);
                return irDevice;
            }
        }
        return null;
    }

    private List<ConfigTool_Lib.Database.Database> databases() {
        List<ConfigTool_Lib.Database.Database> list = new List<ConfigTool_Lib.Database.Database>();
        if (this.SystemDB != null) {
            list.Add(this.SystemDB);
        }
        if (this.UserDB != null) {
            list.Add(this.UserDB);
        }
        return list;
    }

    /// <summary>
    /// The first column of the rows of both databases, each name once.
    /// </summary>
    private List<string> queryNames(string sql, Dictionary<string, object> parameters) {
        List<string> names = new List<string>();
        foreach (ConfigTool_Lib.Database.Database db in this.databases()) {
            foreach (string[] row in db.Query(sql, parameters)) {
                if (!names.Contains(row[0])) {
                    names.Add(row[0]);
                }
            }
        }
        return names;
    }

    /// <summary>
    /// Builds the device from a CodeSetQuery row: the PWM data give the PwmInfo, each code of the
    /// set one IRFunction.
    /// </summary>
    private IRDevice buildInfraredDevice(string name, string[] row, ConfigTool_Lib.Database.Database db, ref List<IRInfo> irInfos) {
        IRInfo irInfo = new IRInfo(this.selectedModel);
        irInfo.setOfCodesID = UInt32.Parse(row[3]);
        irInfo.pwmInfo = new PwmInfo(Byte.Parse(row[5]), UInt16.Parse(row[6]), UInt32.Parse(row[7]), UInt32.Parse(row[8]), (IRCode.IRFormat)Int32.Parse(row[4]));
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("@setOfCodes", irInfo.setOfCodesID);
        List<IRFunction> functions = new List<IRFunction>();
        // A NULL toggle arrives as the empty string, which IRCode takes as "no toggle part".
        foreach (string[] code in db.Query("SELECT Function, Code, Toggle FROM Codes WHERE SetOfCodes = @setOfCodes ORDER BY rowid", parameters)) {
            IRCode irCode = new IRCode(code[1], code[2]);
            irInfo.irCodes.Add(irCode);
            functions.Add(new IRFunction(code[0], irCode));
        }
        irInfos.Add(irInfo);
        return new IRDevice(name, row[0], row[1], row[2], irInfo, functions, this.selectedModel);
    }
}
