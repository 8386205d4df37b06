/*
 * Keeps one lazily created, process-wide device mask read from XML and answers which brands, types
 * and devices are hidden. Load must run first: it looks for a file of a fixed name in a fixed
 * folder under the current path and deserializes it with XmlSerializer. If reading fails the mask
 * becomes null, and if the folder or file is missing it stays unchanged. The three queries walk
 * brand, then type, then device by exact, case-sensitive name. They return the names whose Show is
 * false, or an empty list when the mask or the named parent is absent.
 */
using System;
using System.Collections.Generic;
using ConfigTool_Tools;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace ConfigTool_Lib.Infrared
{
	public class IRDatabaseDeviceMask
	{
		#region	Instance
		static	IRDatabaseDeviceMask	m_Instance	=	null;

		private static	IRDatabaseDeviceMask	Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance	=	new	IRDatabaseDeviceMask();
				}
				return (m_Instance);
			}
		}
		#endregion

		private DeviceMask deviceMask;

		private IRDatabaseDeviceMask()
		{
			deviceMask = null;
		}

		private void LoadXml()
		{
			DirectoryInfo di = new DirectoryInfo(PathFinder.CurrentPath + StringLookup.fg(-2096327242));
			if (di.Exists)
			{
				FileInfo[] files = di.GetFiles();
				foreach (FileInfo oneFile in files)
				{
					// A failed deserialize in this branch also clears any mask loaded earlier.
					if (oneFile.Name == StringLookup.fg(-2096327264))
					{
						try
						{
							XmlSerializer seria = new XmlSerializer(typeof(DeviceMask));
							using (XmlReader reader = XmlReader.Create(oneFile.FullName))
							{
								this.deviceMask = (DeviceMask)seria.Deserialize(reader);
							}
						}
						catch (Exception)
						{
							this.deviceMask = null;
						}
					}
				}
			}
			return;
		}

		public static void Load()
		{
			IRDatabaseDeviceMask.Instance.LoadXml();
		}
		public static List<string> GetMaskedBrands()
		{
			List<string> oReturn = null;

			DeviceMask xml = IRDatabaseDeviceMask.Instance.deviceMask;
			if (xml != null)
			{
				// FindAll and ConvertAll build a new list, so callers can change the result
				// without touching the loaded mask.
				oReturn = xml.Brands.FindAll(delegate(IRDevMaskBrand a) { return (a.Show == false); }).ConvertAll(delegate(IRDevMaskBrand a) { return (a.Name); });
			}

			if (oReturn == null)
			{
				return new List<string>();
			}
			return (oReturn);
		}

		public static List<string> GetMaskedTypes(string Brand)
		{
			List<string> oReturn = null;

			DeviceMask xml = IRDatabaseDeviceMask.Instance.deviceMask;
			if (xml != null)
			{
				IRDevMaskBrand brand = xml.Brands.Find(delegate(IRDevMaskBrand a) { return (a.Name == Brand); });
				if (brand != null)
				{
					oReturn = brand.Types.FindAll(delegate(IRDevMaskType a) { return (a.Show == false); }).ConvertAll(delegate(IRDevMaskType a) { return (a.Name); });
				}
			}

			if (oReturn == null)
			{
				return new List<string>();
			}
			return (oReturn);
		}

		public static List<string> GetMaskedDevices(string Brand, string Type)
		{
			List<string> oReturn = null;

			DeviceMask xml = IRDatabaseDeviceMask.Instance.deviceMask;
			if (xml != null)
			{
				IRDevMaskBrand brand = xml.Brands.Find(delegate(IRDevMaskBrand a) { return (a.Name == Brand); });
				if (brand != null)
				{
					IRDevMaskType type = brand.Types.Find(delegate(IRDevMaskType a) { return (a.Name == Type); });
					if (type != null)
					{
						oReturn = type.Devices.FindAll(delegate(IRDevMaskDevice a) { return (a.Show == false); }).ConvertAll(delegate(IRDevMaskDevice a) { return (a.Name); });
					}
				}
			}

			if (oReturn == null)
			{
				return new List<string>();
			}
			return (oReturn);
		}

	}

	/// <summary>
	/// XmlSerializer fills these public fields from the file; Show false marks an entry as masked.
	/// </summary>
	public class IRDevMaskBrand
	{
		public bool Show;
		public string Name;
		public List<IRDevMaskType> Types;
	}
	public class IRDevMaskType
	{
		public bool Show;
		public string Name;
		public List<IRDevMaskDevice> Devices;
	}
	public class IRDevMaskDevice
	{
		public bool Show;
		public string Name;
	}




}
