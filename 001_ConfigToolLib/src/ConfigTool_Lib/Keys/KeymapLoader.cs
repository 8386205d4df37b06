/*
 * Keeps one shared instance holding the IR keymaps and RF macro command sets read from XML files
 * in a folder under PathFinder.CurrentPath, and hands them out through static methods. LoadKeymaps
 * rebuilds both lists: it reads each file with the matching extension and drops IR files that fail
 * to parse or repeat an MRKey. It then makes sure a fallback entry exists and removes later
 * duplicates. GetIRKeymap and GetRFMacroCommands look for an exact match, then the fallback entry,
 * and finally return a new unstored object, so they never return null.
 */
using ConfigTool_Lib.Device;
using ConfigTool_Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
namespace ConfigTool_Lib.Keys
{
	public class KeymapLoader
	{
		/// <summary>
		/// Created on first use by GetInstance. Every static entry point goes through it, so all
		/// callers share the two lists below.
		/// </summary>
		private static KeymapLoader m_Instance;
		private List<IRKeymap> m_IRKeymaps = new List<IRKeymap>();
		private List<MacroKeymap> m_RFCommands = new List<MacroKeymap>();
		/// <summary>
		/// Seeds one default IRKeymap so GetIRKeymap has a fallback before LoadKeymaps runs. The RF
		/// list starts empty, so GetRFMacroCommands returns a new MacroKeymap until LoadKeymaps has
		/// run.
		/// </summary>
		private KeymapLoader()
		{
			m_IRKeymaps.Add(new IRKeymap());
		}
		private static KeymapLoader GetInstance()
		{
			if (m_Instance == null)
			{
				m_Instance = new KeymapLoader();
			}
			return m_Instance;
		}
		private void _LoadKeymaps()
		{
			// Clearing removes the default seeded by the constructor; the check further down adds
			// one back if no file supplies it.
			m_IRKeymaps.Clear();
			
			DirectoryInfo dirInfo = new DirectoryInfo(ConfigTool_Tools.PathFinder.CurrentPath + StringLookup.fg(-2096325511));
			if (dirInfo.Exists)
			{
				FileInfo[] files = dirInfo.GetFiles();
				FileInfo[] array = files;

                for (int i = 0; i < array.Length; i++)
                {
                    FileInfo file = array[i];
                    IRKeymap iRKeymap = null;
                    if (file.Extension == StringLookup.fg(-2096325549))
                    {
                        iRKeymap = LoadIRKeymap(file.FullName);
                    }
                    // A map is kept only if it parsed and has no repeated MRKey value. Files with
                    // other extensions leave iRKeymap null and are skipped.
                    if (iRKeymap != null && !iRKeymap.DetectMisleadingInformation())
                    {
                        m_IRKeymaps.Add(iRKeymap);
                    }
                }
			}
			// If no kept map carries the default Brand, Model and Type triple, a newly built
			// default keymap is appended, so lookups always have a fallback.
			bool flag = false;
			for (int i = 0; i < m_IRKeymaps.Count; i++)
			{
				if (m_IRKeymaps[i].Brand == StringLookup.fg(-2096331773) && m_IRKeymaps[i].Model == StringLookup.fg(-2096331773) && m_IRKeymaps[i].Type == StringLookup.fg(-2096331773))
				{
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				m_IRKeymaps.Add(new IRKeymap());
			}
			// Removes duplicates by Brand, Type and Model, keeping the earliest. After a removal,
			// j is reset to Count and the loop's decrement resumes from the new last index.
			// Example: for A, B, A2, A3, where A2 and A3 match A, i = 0 removes A3, then A2,
			// leaving A and B.
			for (int i = 0; i < m_IRKeymaps.Count; i++)
			{
				for (int j = m_IRKeymaps.Count - 1; j > i; j--)
				{
					if (m_IRKeymaps[i].Brand == m_IRKeymaps[j].Brand && m_IRKeymaps[i].Type == m_IRKeymaps[j].Type && m_IRKeymaps[i].Model == m_IRKeymaps[j].Model)
					{
						m_IRKeymaps.RemoveAt(j);
						j = m_IRKeymaps.Count;
					}
				}
			}
			// Second pass over the same folder for RF command files, which use a different
			// extension. Failed parses return null and are skipped, but unlike IR maps, no content
			// check is made.
			m_RFCommands.Clear();
			if (dirInfo.Exists)
			{
				FileInfo[] files = dirInfo.GetFiles();
				FileInfo[] array = files;

                for (int i = 0; i < array.Length; i++)
                {
                    FileInfo file = array[i];
                    MacroKeymap macroKeymap = null;
                    if (file.Extension == StringLookup.fg(-2096325540))
                    {
                        macroKeymap = LoadRFCommands(file.FullName);
                    }
                    if (macroKeymap != null)
                    {
                        m_RFCommands.Add(macroKeymap);
                    }
                }
			}
			// Appends a new MacroKeymap when no loaded set has a DeviceId for which IsDummy
			// returns true.
			flag = false;
			for (int i = 0; i < m_RFCommands.Count; i++)
			{
				if (m_RFCommands[i].DeviceId.IsDummy())
				{
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				m_RFCommands.Add(new MacroKeymap());
			}
			// Same earliest-wins removal as for the IR maps, but two entries match when
			// DeviceId.IsSame returns true.
			for (int i = 0; i < m_RFCommands.Count; i++)
			{
				for (int j = m_RFCommands.Count - 1; j > i; j--)
				{
					if (m_RFCommands[i].DeviceId.IsSame(m_RFCommands[j].DeviceId))
					{
						
						m_RFCommands.RemoveAt(j);
						j = m_RFCommands.Count;
					}
				}
			}
		}
		public static void LoadKeymaps()
		{
			GetInstance()._LoadKeymaps();
		}
		/// <summary>
		/// Returns an exact Brand, Type and Model match first, then the entry with the default
		/// triple. If neither exists, it returns a new default keymap that is not added to the
		/// list. The parameter order is Brand, Type, Model.
		/// </summary>
		private IRKeymap _GetIRKeymap(string Brand, string Type, string Model)
		{
			foreach (IRKeymap iRKeymap in m_IRKeymaps)
			{
				if (iRKeymap.Brand == Brand && iRKeymap.Type == Type && iRKeymap.Model == Model)
				{
					return iRKeymap;
				}
			}
			foreach (IRKeymap iRKeymap in m_IRKeymaps)
			{
				if (iRKeymap.Brand == StringLookup.fg(-2096331773) && iRKeymap.Type == StringLookup.fg(-2096331773) && iRKeymap.Model == StringLookup.fg(-2096331773))
				{
					return iRKeymap;
				}
			}
			return new IRKeymap();
		}
		public static IRKeymap GetIRKeymap(string Brand, string Type, string Model)
		{
			return GetInstance()._GetIRKeymap(Brand, Type, Model);
		}
		/// <summary>
		/// Matches on the device's ManufactorId and ProductId directly rather than through IsSame.
		/// It then falls back to the entry whose ids equal DummyID's, and finally to a new
		/// MacroKeymap that is not stored.
		/// </summary>
		private MacroKeymap _GetRFMacroCommands(RFDevice device)
		{
			foreach (MacroKeymap macroKeymap in m_RFCommands)
			{
				if (macroKeymap.DeviceId.ManufactorId == device.DeviceID.ManufactorId && macroKeymap.DeviceId.ProductId == device.DeviceID.ProductId)
				{
					return macroKeymap;
				}
			}
			foreach (MacroKeymap macroKeyCommands in m_RFCommands)
			{
				if (macroKeyCommands.DeviceId.ManufactorId == DeviceID.DummyID().ManufactorId && macroKeyCommands.DeviceId.ProductId == DeviceID.DummyID().ProductId)
				{
					return macroKeyCommands;
				}
			}
			return new MacroKeymap();
		}
		public static MacroKeymap GetRFMacroCommands(RFDevice device)
		{
			return GetInstance()._GetRFMacroCommands(device);
		}
		/// <summary>
		/// Returns null instead of throwing when the file cannot be opened or deserialized. Before
		/// returning, it logs the file name, the exception message and any inner message;
		/// XmlSerializer usually puts the detail of an XML error in the inner exception.
		/// </summary>
		public static IRKeymap LoadIRKeymap(string filename)
		{
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(IRKeymap));
				using (XmlReader xmlReader = XmlReader.Create(filename))
				{
					return (IRKeymap)xmlSerializer.Deserialize(xmlReader);
				}
			}
			catch (Exception e)
			{
				MyDebug.WriteLine(StringLookup.fg(-2096325559), new object[]
				{
                    filename,
                    e.Message,
                    (e.InnerException != null) ? e.InnerException.Message : string.Empty
				});
			}
			return null;
		}
		/// <summary>
		/// Works like LoadIRKeymap but for MacroKeymap, using the same log format.
		/// </summary>
		public static MacroKeymap LoadRFCommands(string filename)
		{
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(MacroKeymap));
				using (XmlReader xmlReader = XmlReader.Create(filename))
				{
					return (MacroKeymap)xmlSerializer.Deserialize(xmlReader);
				}
			}
			catch (Exception e)
			{
				MyDebug.WriteLine(StringLookup.fg(-2096325559), new object[]
				{
                    filename,
                    e.Message,
                    (e.InnerException != null) ? e.InnerException.Message : string.Empty
				});
			}
			return null;
		}
		/// <summary>
		/// Overwrites any existing file, because the StreamWriter is opened with append set to
		/// false.
		/// </summary>
		public static void SaveRFCommands(MacroKeymap commands, string filename)
		{
			TextWriter textWriter = new StreamWriter(filename, false);
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(MacroKeymap));
			xmlSerializer.Serialize(textWriter, commands);
			textWriter.Close();
		}
		/// <summary>
		/// Works like SaveRFCommands but writes an IRKeymap.
		/// </summary>
		public static void SaveIRKeymap(IRKeymap map, string filename)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(IRKeymap));
			TextWriter textWriter = new StreamWriter(filename, false);
			xmlSerializer.Serialize(textWriter, map);
			textWriter.Close();
		}
	}
}
