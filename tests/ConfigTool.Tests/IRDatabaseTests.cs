/*
 * Runs three IR jobs of ConfigToolLib one after another on a single LibHarness. Each job finishes
 * on the worker, and RunUntil waits for its event. The test then checks the error code the event
 * reports and that no brand list, device or loaded device comes back.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ConfigTool_Lib.Device;
using ConfigTool_Tools;
using Xunit;

namespace ConfigTool.Tests
{
    /// <summary>
    /// The IR database's connection string carries hidden text, so here it cannot open: browsing,
    /// creating and loading IR devices through ConfigToolLib end in errors, not in hangs or devices.
    /// </summary>
    [Collection("Remote")]
    public class IRDatabaseTests
    {
        [Fact]
        public void WithoutTheDatabaseBrowsingCreatingAndLoadingIrDevicesEndInErrors()
        {
            // Disposing the harness deletes its temporary folder, which also holds ir.xml, so the
            // project file exists only inside this block.
            using (var ui = new LibHarness())
            {
                LibErrorCode? brandError = null;
                // The list starts non-null so that Assert.Null shows the OnGetBrand handler really
                // replaced it with null.
                List<string> brands = new List<string>();
                ui.Lib.OnGetBrand += (e, list) => { brandError = e; brands = list; };
                ui.Lib.GetBrandsA();
                ui.RunUntil(() => brandError.HasValue, "GetBrandsA");
                Assert.Equal(LibErrorCode.DatabaseReadError, brandError);
                Assert.Null(brands);

                LibErrorCode? createError = null;
                // A placeholder device starts here so that Assert.Null shows DeviceCreated handed
                // over null rather than the variable staying unset.
                DeviceBase device = new RFDevice("none", new DeviceID());
                ui.Lib.DeviceCreated += (e, d) => { createError = e; device = d; };
                ui.Lib.CreateIRDeviceA("Brand", "Type", "Model");
                ui.RunUntil(() => createError.HasValue, "CreateIRDeviceA");
                Assert.NotEqual(LibErrorCode.NoError, createError);
                Assert.Null(device);

                string file = Path.Combine(ui.Folder, "ir.xml");
                var project = new Project();
                // A one-device IR project written with XmlSerializer; loading it must end in an
                // error and leave DeviceList empty.
                project.devices.Add(new ProjDevices { Name = "TV", Type = "IR", SetOfCodes = 7, deviceID = new DeviceID() });
                using (var stream = File.Create(file))
                {
                    new XmlSerializer(typeof(Project)).Serialize(stream, project);
                }
                LibErrorCode? loadError = null;
                // Only the error code is checked; the changed flag and file name passed to the
                // handler are ignored.
                ui.Lib.OnLoadFile += (e, changed, f) => loadError = e;
                ui.Lib.LoadFileA("SyviNix.dll", file);
                ui.RunUntil(() => loadError.HasValue, "LoadFileA");
                Assert.NotEqual(LibErrorCode.NoError, loadError);
                Assert.Empty(ui.Lib.DeviceList);
            }
        }
    }
}
