/*
 * Stores and reads string values by key in one private Android shared-preferences file, opened on
 * first use into a static field that both methods share. Any exception is swallowed, so a failed
 * save changes nothing and a failed load returns an empty string.
 */
using Android.App;
using Android.Content;

namespace ZendeNia.Data;
internal static class CommonService
{
    public static ISharedPreferences? sharedPreferences;
    //save data method
    public static void SaveData(string key, string value)
    {
        try
        {
            if (sharedPreferences == null)
                sharedPreferences = Application.Context.GetSharedPreferences("Localtonet", FileCreationMode.Private);
            if (sharedPreferences != null)
            {
                ISharedPreferencesEditor? editor = sharedPreferences.Edit();
                if (editor != null)
                {
                    editor.PutString(key, value);
                    // Apply updates the in-memory preferences at once and writes to disk in the
                    // background.
                    editor.Apply();
                }
            }
        }
        catch { }
    }

    //load data method
    public static string LoadData(string key)
    {
        string? result = string.Empty;
        try
        {
            if (sharedPreferences == null)
                sharedPreferences = Application.Context.GetSharedPreferences("Localtonet", FileCreationMode.Private);

            if (sharedPreferences != null)
            {
                string? data = sharedPreferences.GetString(key, string.Empty);
                // A missing key and a stored empty string both give an empty result.
                if (!string.IsNullOrEmpty(data))
                {
                    result = data;
                }
            }
        }
        catch { }
        return result!;
    }
}
