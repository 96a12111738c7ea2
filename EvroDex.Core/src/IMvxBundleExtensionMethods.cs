/*
 * Stores typed values in an MvvmCross bundle as strings and reads them back. Numbers are written
 * and parsed with the invariant culture, so text written under one locale parses under another.
 * DateTime goes through the long overload as ticks, and enums through the string overload by name.
 * Each TryGet returns false with a default result when the key is missing or the text does not
 * parse. Each Get wraps its TryGet and substitutes the caller's default in that case.
 */
using MvvmCross.Core.ViewModels;
using System;
using System.Globalization;

namespace EvroDex.Core
{
    public static class IMvxBundleExtensionMethods
    {
        public static void SaveData(this IMvxBundle bundle, string key, string value)
        {
            bundle.Data[key] = value;
        }

        public static void SaveData(this IMvxBundle bundle, string key, bool value)
        {
            // Writes "True" or "False", which bool.TryParse reads back regardless of case.
            bundle.Data[key] = value.ToString();
        }

        public static void SaveData(this IMvxBundle bundle, string key, int value)
        {
            bundle.Data[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static void SaveData(this IMvxBundle bundle, string key, long value)
        {
            bundle.Data[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static void SaveData(this IMvxBundle bundle, string key, decimal value)
        {
            // With the invariant culture, 1234.5 is always written as "1234.5", never "1234,5",
            // matching the parse in TryGetDecimalData.
            bundle.Data[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static void SaveData(this IMvxBundle bundle, string key, DateTime value)
        {
            // Only the ticks are stored, so the value read back has DateTimeKind.Unspecified
            // whatever Kind it was saved with.
            bundle.SaveData(key, value.Ticks);
        }

        public static void SaveData(this IMvxBundle bundle, string key, Enum value)
        {
            // Stored by name, e.g. "Maintenance", which TryGetEnumData parses back.
            bundle.SaveData(key, value.ToString());
        }

        public static bool TryGetStringData(this IMvxBundle bundle, string key, out string result)
        {
            // A missing key yields null and false; a key stored with a null value yields null and
            // true.
            if (!bundle.Data.TryGetValue(key, out result))
            {
                result = null;
                return false;
            }

            return true;
        }

        public static bool TryGetBoolData(this IMvxBundle bundle, string key, out bool result)
        {
            string stringResult;
            if (bundle.Data.TryGetValue(key, out stringResult))
            {
                if (bool.TryParse(stringResult, out result))
                    return true;
            }

            result = false;
            return false;
        }

        public static bool TryGetIntData(this IMvxBundle bundle, string key, out int result)
        {
            string stringResult;
            if (bundle.Data.TryGetValue(key, out stringResult))
            {
                // NumberStyles.Any also accepts thousands separators and surrounding whitespace,
                // so "1,000" reads as 1000. Text outside the int range fails and returns 0.
                if (int.TryParse(stringResult, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
                    return true;
            }

            result = 0;
            return false;
        }

        public static bool TryGetLongData(this IMvxBundle bundle, string key, out long result)
        {
            string stringResult;
            if (bundle.Data.TryGetValue(key, out stringResult))
            {
                if (long.TryParse(stringResult, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
                    return true;
            }

            result = 0;
            return false;
        }

        public static bool TryGetDecimalData(this IMvxBundle bundle, string key, out decimal result)
        {
            string stringResult;
            if (bundle.Data.TryGetValue(key, out stringResult))
            {
                if (decimal.TryParse(stringResult, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
                    return true;
            }

            result = 0;
            return false;
        }

        public static bool TryGetDateTimeData(this IMvxBundle bundle, string key, out DateTime result)
        {
            long longResult;
            if (bundle.TryGetLongData(key, out longResult))
            {
                // A stored long outside the valid DateTime tick range makes this constructor throw
                // ArgumentOutOfRangeException instead of returning false.
                result = new DateTime(longResult);
                return true;
            }

            result = new DateTime();
            return false;
        }

        public static bool TryGetEnumData<TEnum>(this IMvxBundle bundle, string key, out TEnum result) where TEnum : struct
        {
            string stringResult;
            if (bundle.TryGetStringData(key, out stringResult))
            {
                // This overload is case-sensitive, and a numeric string parses even when no member
                // has that value.
                if (Enum.TryParse(stringResult, out result))
                    return true;
            }

            // new TEnum() is the enum's zero value, which need not be a defined member.
            result = new TEnum();
            return false;
        }

        public static string GetStringData(this IMvxBundle bundle, string key, string defaultValue = default(string))
        {
            string result;
            // The default is returned for a missing key; a present string is returned as is.
            return bundle.TryGetStringData(key, out result) ? result : defaultValue;
        }


        public static bool GetBoolData(this IMvxBundle bundle, string key, bool defaultValue = default(bool))
        {
            bool result;
            // A present but unparsable value also falls back to the default, so a caller cannot
            // tell it from a missing key.
            return bundle.TryGetBoolData(key, out result) ? result : defaultValue;
        }

        public static int GetIntData(this IMvxBundle bundle, string key, int defaultValue = default(int))
        {
            int result;
            return bundle.TryGetIntData(key, out result) ? result : defaultValue;
        }

        public static long GetLongData(this IMvxBundle bundle, string key, long defaultValue = default(long))
        {
            long result;
            return bundle.TryGetLongData(key, out result) ? result : defaultValue;
        }

        public static decimal GetDecimalData(this IMvxBundle bundle, string key, decimal defaultValue = default(decimal))
        {
            decimal result;
            return bundle.TryGetDecimalData(key, out result) ? result : defaultValue;
        }

        public static DateTime GetDateTimeData(this IMvxBundle bundle, string key, DateTime defaultValue = default(DateTime))
        {
            DateTime result;
            return bundle.TryGetDateTimeData(key, out result) ? result : defaultValue;
        }

        public static TEnum GetEnumData<TEnum>(this IMvxBundle bundle, string key, TEnum defaultValue = default(TEnum)) where TEnum : struct
        {
            TEnum result;
            return bundle.TryGetEnumData(key, out result) ? result : defaultValue;
        }
    }
}
