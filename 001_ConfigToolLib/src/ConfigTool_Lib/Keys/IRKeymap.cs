/*
 * Describes one infrared keymap, identified by its Brand, Model and Type strings, as an ordered
 * list of IRKeymapData entries. Each entry ties an MRKey value to the function strings assigned to
 * it. The constructor builds a full default map, and XmlSerializer goes through the Mapping
 * property when KeymapLoader reads or writes a keymap file. KeymapLoader calls
 * DetectMisleadingInformation on each loaded map and discards any map in which an MRKey value
 * repeats.
 */
namespace ConfigTool_Lib.Keys
{
	public class IRKeymap
	{
		/// <summary>
		/// Backing list for Mapping, kept in insertion order. The constructor fills it before
		/// XmlSerializer can replace it through the Mapping setter.
		/// </summary>
		private System.Collections.Generic.List<IRKeymapData> m_Mapping;
		/// <summary>
		/// Brand, Model and Type all start from the same fg(-2096331773) call. KeymapLoader
		/// compares all three against that same call to recognise the default keymap, so changing
		/// the argument in one place alone would stop the default from being found.
		/// </summary>
		public string Brand = StringLookup.fg(-2096331773);

		public string Model = StringLookup.fg(-2096331773);

		public string Type = StringLookup.fg(-2096331773);

		/// <summary>
		/// Builds the default mapping of 57 entries: 41 key values that carry function strings,
		/// then 16 that carry empty arrays. The values 0 through 53, plus 252, 253 and 254, each
		/// appear exactly once, so a fresh map makes DetectMisleadingInformation return false.
		/// Adding a second entry for any value already listed would make it return true.
		/// </summary>
		public IRKeymap()
		{
			m_Mapping = new System.Collections.Generic.List<IRKeymapData>();
			// Entries are not in key order: values 1 to 4, 10 and 42 are added after 41. Code must
			// therefore search the list by MRKey rather than index into it by key value.
			m_Mapping.Add(new IRKeymapData((MRKeyValue)0, new string[3]
			{
				StringLookup.fg(-2096331763),
				StringLookup.fg(-2096331528),
				StringLookup.fg(-2096331544)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)5, new string[1]
			{
				StringLookup.fg(-2096331557)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)7, new string[1]
			{
				StringLookup.fg(-2096331578)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)8, new string[5]
			{
				StringLookup.fg(-2096331571),
				StringLookup.fg(-2096331614),
				StringLookup.fg(-2096331603),
				StringLookup.fg(-2096331618),
				StringLookup.fg(-2096331637)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)9, new string[1]
			{
				StringLookup.fg(-2096330890)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)11, new string[3]
			{
				StringLookup.fg(-2096330898),
				StringLookup.fg(-2096330918),
				StringLookup.fg(-2096330938)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)13, new string[5]
			{
				StringLookup.fg(-2096330959),
				StringLookup.fg(-2096330969),
				StringLookup.fg(-2096330990),
				StringLookup.fg(-2096331008),
				StringLookup.fg(-2096330768)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)14, new string[5]
			{
				StringLookup.fg(-2096330780),
				StringLookup.fg(-2096330789),
				StringLookup.fg(-2096330809),
				StringLookup.fg(-2096330822),
				StringLookup.fg(-2096330838)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)15, new string[3]
			{
				StringLookup.fg(-2096330856),
				StringLookup.fg(-2096330872),
				StringLookup.fg(-2096331151)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)16, new string[3]
			{
				StringLookup.fg(-2096331167),
				StringLookup.fg(-2096331177),
				StringLookup.fg(-2096331198)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)17, new string[2]
			{
				StringLookup.fg(-2096331216),
				StringLookup.fg(-2096331232)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)18, new string[4]
			{
				StringLookup.fg(-2096331217),
				StringLookup.fg(-2096331238),
				StringLookup.fg(-2096331263),
				StringLookup.fg(-2096331018)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)19, new string[4]
			{
				StringLookup.fg(-2096331037),
				StringLookup.fg(-2096331050),
				StringLookup.fg(-2096331041),
				StringLookup.fg(-2096331086)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)20, new string[3]
			{
				StringLookup.fg(-2096331074),
				StringLookup.fg(-2096331096),
				StringLookup.fg(-2096331110)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)21, new string[3]
			{
				StringLookup.fg(-2096331130),
				StringLookup.fg(-2096326288),
				StringLookup.fg(-2096326302)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)22, new string[3]
			{
				StringLookup.fg(-2096326290),
				StringLookup.fg(-2096326312),
				StringLookup.fg(-2096326326)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)23, new string[3]
			{
				StringLookup.fg(-2096326346),
				StringLookup.fg(-2096326368),
				StringLookup.fg(-2096326382)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)24, new string[3]
			{
				StringLookup.fg(-2096326370),
				StringLookup.fg(-2096326392),
				StringLookup.fg(-2096326150)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)25, new string[3]
			{
				StringLookup.fg(-2096326170),
				StringLookup.fg(-2096326192),
				StringLookup.fg(-2096326206)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)26, new string[3]
			{
				StringLookup.fg(-2096326194),
				StringLookup.fg(-2096326216),
				StringLookup.fg(-2096326230)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)27, new string[3]
			{
				StringLookup.fg(-2096326250),
				StringLookup.fg(-2096326272),
				StringLookup.fg(-2096326542)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)28, new string[3]
			{
				StringLookup.fg(-2096326530),
				StringLookup.fg(-2096326552),
				StringLookup.fg(-2096326566)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)29, new string[3]
			{
				StringLookup.fg(-2096326586),
				StringLookup.fg(-2096326608),
				StringLookup.fg(-2096326622)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)30, new string[3]
			{
				StringLookup.fg(-2096326610),
				StringLookup.fg(-2096326626),
				StringLookup.fg(-2096326644)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)31, new string[3]
			{
				StringLookup.fg(-2096326404),
				StringLookup.fg(-2096326446),
				StringLookup.fg(-2096326463)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)32, new string[2]
			{
				StringLookup.fg(-2096326473),
				StringLookup.fg(-2096326491)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)33, new string[3]
			{
				StringLookup.fg(-2096326512),
				StringLookup.fg(-2096326528),
				StringLookup.fg(-2096325774)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)34, new string[1]
			{
				StringLookup.fg(-2096325791)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)35, new string[1]
			{
				StringLookup.fg(-2096325780)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)36, new string[4]
			{
				StringLookup.fg(-2096325800),
				StringLookup.fg(-2096325817),
				StringLookup.fg(-2096325840),
				StringLookup.fg(-2096325828)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)37, new string[4]
			{
				StringLookup.fg(-2096325842),
				StringLookup.fg(-2096325865),
				StringLookup.fg(-2096325859),
				StringLookup.fg(-2096325874)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)38, new string[1]
			{
				StringLookup.fg(-2096325637)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)39, new string[4]
			{
				StringLookup.fg(-2096325660),
				StringLookup.fg(-2096325674),
				StringLookup.fg(-2096325691),
				StringLookup.fg(-2096325702)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)40, new string[4]
			{
				StringLookup.fg(-2096325717),
				StringLookup.fg(-2096325733),
				StringLookup.fg(-2096325745),
				StringLookup.fg(-2096326046)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)41, new string[3]
			{
				StringLookup.fg(-2096326063),
				StringLookup.fg(-2096326078),
				StringLookup.fg(-2096326071)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)10, new string[4]
			{
				StringLookup.fg(-2096326088),
				StringLookup.fg(-2096326102),
				StringLookup.fg(-2096326127),
				StringLookup.fg(-2096326144)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)3, new string[5]
			{
				StringLookup.fg(-2096326129),
				StringLookup.fg(-2096325896),
				StringLookup.fg(-2096325934),
				StringLookup.fg(-2096325921),
				StringLookup.fg(-2096325939)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)4, new string[5]
			{
				StringLookup.fg(-2096325981),
				StringLookup.fg(-2096325970),
				StringLookup.fg(-2096326014),
				StringLookup.fg(-2096326008),
				StringLookup.fg(-2096325256)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)2, new string[5]
			{
				StringLookup.fg(-2096325272),
				StringLookup.fg(-2096325292),
				StringLookup.fg(-2096325303),
				StringLookup.fg(-2096325323),
				StringLookup.fg(-2096325338)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)1, new string[5]
			{
				StringLookup.fg(-2096325360),
				StringLookup.fg(-2096325346),
				StringLookup.fg(-2096325363),
				StringLookup.fg(-2096325126),
				StringLookup.fg(-2096325147)
			}));

			m_Mapping.Add(new IRKeymapData((MRKeyValue)42, new string[3]
			{
				StringLookup.fg(-2096325163),
				StringLookup.fg(-2096325184),
				StringLookup.fg(-2096325197)
			}));

			// The remaining entries carry zero-length arrays rather than null, so code reading
			// Functions on them gets an empty array instead of a null reference.
			m_Mapping.Add(new IRKeymapData((MRKeyValue)6, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)12, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)43, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)44, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)45, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)46, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)47, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)48, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)49, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)50, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)51, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)52, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)53, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)254, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)253, new string[0]));
			m_Mapping.Add(new IRKeymapData((MRKeyValue)252, new string[0]));
		}

		/// <summary>
		/// Exposes the entries as an array, which is the form XmlSerializer reads and writes for
		/// this property.
		/// </summary>
		public IRKeymapData[] Mapping
		{
			get
			{
				// ToArray returns a new array on every read, so changing its slots leaves the list
				// alone. The IRKeymapData objects themselves are still shared with the list.
				return m_Mapping.ToArray();
			}
			set
			{
				// Assigning replaces the whole list instead of merging, so the constructor's
				// default entries are dropped. A null value leaves an empty list, and AddRange
				// then throws ArgumentNullException.
				m_Mapping = new System.Collections.Generic.List<IRKeymapData>();
				m_Mapping.AddRange(value);
			}
		}

		/// <summary>
		/// Returns true as soon as any two entries share an MRKey value, checking every pair once
		/// with the later index scanned from the end. An empty or single-entry map returns false.
		/// Example: keys 3, 7, 3 match at i = 0, j = 2, so the method returns true.
		/// </summary>
		public bool DetectMisleadingInformation()
		{
			for (int i = 0; i < m_Mapping.Count; i++)
			{
				for (int j = m_Mapping.Count - 1; j > i; j--)
				{
					if (m_Mapping[i].MRKey == m_Mapping[j].MRKey)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
