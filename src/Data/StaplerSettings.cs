/*
 * Reads and writes printer-driver and stapler settings kept in three registry keys under a path
 * that includes the brand's product year: a per-user printer key, a machine-wide printer key and a
 * per-user stapler key. The Get and Set forms without a location layer these keys. A read lets the
 * stapler key override the per-user printer key, which in turn overrides the machine key. A write
 * goes to the per-user printer key when the name already exists there. The typed helpers wrap both
 * forms and turn stored strings or ints into int and bool results.
 */
using Mirilix.SDK;
using DepFact = Mirilix.Core.Utilities.Dependencies;

namespace Mirilix.Stapler.Data
{
	/// <summary>
	/// This class handles exchanging the settings included as options
	/// with the user of the mirilix pdf printer
	/// </summary>

	enum SettingsKeyEnu
	{
		/// <summary>
		/// Each value picks the key that GetRegKey returns for the Get and Set forms that take a
		/// location.
		/// </summary>
		CUPrinter = 0x00,
		LMPrinter = 0x01,
		Stapler   = 0x02
	}

	class StaplerSettings
	{
		IBBRegistryKey KeyPrinterCU;
		IBBRegistryKey KeyPrinterLM;
		IBBRegistryKey KeyStapler;

		public StaplerSettings()
		{
			KeyPrinterCU = BBRegistryFactory.GetRegistry().CurrentUser.CreateSubKey(@"SOFTWARE\Mirilix Software\" + DepFact.UtilitiesFactory.Worker.GetBrand().ProductYear + @"\Brewery\V45\Printer Driver");
			KeyStapler = BBRegistryFactory.GetRegistry().CurrentUser.CreateSubKey(@"SOFTWARE\Mirilix Software\" + DepFact.UtilitiesFactory.Worker.GetBrand().ProductYear + @"\Brewery\V45\Stapler");
			// The machine key is only opened, not created, so it stays null when absent; every
			// method checks each key for null before using it.
			KeyPrinterLM = BBRegistryFactory.GetRegistry().LocalMachine.OpenSubKey(@"SOFTWARE\Mirilix Software\" + DepFact.UtilitiesFactory.Worker.GetBrand().ProductYear + @"\Brewery\V45\Printer Driver");
			if(KeyStapler == null)
				Logger.SysLog.Error("StaplerSettings", "ctor()", "Stapler registry key could not be created");
		}

		/// <summary>
		/// Returns settings value given its name or the default value
		/// </summary>
		public object Get(string key, object defaultValue)
		{
			// Each GetValue call receives the previous result as its default, so a later key wins
			// only if it holds the name. For example, machine 5 with stapler 7 gives 7, and
			// machine 5 alone gives 5.
			object value = defaultValue;
			if(KeyPrinterLM != null)
				value = KeyPrinterLM.GetValue(key, value);
			if(KeyPrinterCU != null)
				value = KeyPrinterCU.GetValue(key, value);
			if(KeyStapler != null)
				value = KeyStapler.GetValue(key, value);
			if (value == null)
				value = defaultValue;
			return value;
		}

		/// <summary>
		/// Sets settings value, given its name and value
		/// </summary>
		public void Set(string key, object value)
		{
			// A setting already present in the per-user printer key is updated there; anything
			// else, new names included, is written to the stapler key.
			if(KeyPrinterCU != null && KeyPrinterCU.GetValue(key) != null)
			{
				KeyPrinterCU.SetValue(key, value);
				KeyPrinterCU.Flush();
			}
			else if(KeyStapler != null)
			{
				KeyStapler.SetValue(key, value);
				KeyStapler.Flush();
			}
		}

		/// <summary>
		/// Returns registry setting value, given its name, default value and a required location
		/// </summary>
		public object Get(string key, object defaultValue, SettingsKeyEnu location)
		{
			object value = defaultValue;
			IBBRegistryKey registryKey = GetRegKey(location);
			if (null != registryKey)
			{
				value = registryKey.GetValue(key, value);
				if (null == value)
					value = defaultValue;
			}
			return value;
		}

		/// <summary>
		/// Sets registry setting value, given its name, value and a required location
		/// </summary>
		public void Set(string key, object value, SettingsKeyEnu location)
		{
			IBBRegistryKey registryKey = GetRegKey(location);			
			if (null != registryKey)
			{
				registryKey.SetValue(key, value);
				registryKey.Flush();
			}			
		}

		/// <summary>
		/// Returns registry key given its location
		/// </summary>
		private IBBRegistryKey GetRegKey(SettingsKeyEnu location)
		{
			switch (location)
			{
				case SettingsKeyEnu.CUPrinter: return KeyPrinterCU;
				case SettingsKeyEnu.LMPrinter: return KeyPrinterLM;
				case SettingsKeyEnu.Stapler: return KeyStapler;
			}
			// An unlisted location yields null, so Get returns the default and Set writes nothing.
			return null;
		}

		public int GetInt(string key, int defaultValue)
		{
			object value = Get(key,defaultValue);
			return GetIntCommon(value, defaultValue);
		}

		public int GetInt(string key, int defaultValue, SettingsKeyEnu location)
		{
			object value = Get(key, defaultValue, location);
			return GetIntCommon(value, defaultValue);
		}

		private int GetIntCommon(object value, int defaultValue)
		{
			// "42" parses to 42, while "abc" or a value of another type returns defaultValue.
			if ((value is int)) 
				return (int) value;

			if (value is string)
			{
				try { return int.Parse(value as string); }
				catch { }
			}
			return defaultValue;
		}


		public void SetInt(string key, int value)
		{
			Set(key,value);
		}

		public void SetInt(string key, int value, SettingsKeyEnu location)
		{
			Set(key, value, location);
		}

		public string GetString(string key, string defaultValue)
		{
			return Get(key,defaultValue)?.ToString();
		}

		public string GetString(string key, string defaultValue, SettingsKeyEnu location)
		{
			return Get(key, defaultValue, location)?.ToString();
		}

		public void SetString(string key, string value)
		{
			Set(key,value);
		}

		public void SetString(string key, string value, SettingsKeyEnu location)
		{
			Set(key, value, location);
		}

		public bool GetBool(string key, bool defaultValue)
		{
			object value = Get(key,defaultValue);
			return GetBoolCommon(value);
		}

		public bool GetBool(string key, bool defaultValue, SettingsKeyEnu location)
		{
			object value = Get(key, defaultValue, location);
			return GetBoolCommon(value);
		}

		private bool GetBoolCommon(object value)
		{
			if (value is string)
			{
				string valueString = value as string;
				// "true" matches in any case, but "1" and "0" must match exactly; other strings
				// fall through to the cast below.
				if ((0 == string.Compare(valueString, @"true", true)) || (0 == string.Compare(valueString, @"1")))
					return true;
				if ((0 == string.Compare(valueString, @"false", true)) || (0 == string.Compare(valueString, @"0")))
					return false;
			}
			else if (value is int)
			{
				int valueInt = (int)value;
				return (0 != valueInt);
			}

			// When nothing is stored, the bool default passed by the callers is unboxed here.
			return (bool)value;
		}

		public void SetBool(string key, bool value)
		{
			// Booleans are stored as the strings "1" and "0", which GetBoolCommon reads back.
			Set(key, value ? @"1" : @"0");
		}

		public void SetBool(string key, bool value, SettingsKeyEnu location)
		{
			Set(key, value ? @"1" : @"0", location);
		}
	}
}
