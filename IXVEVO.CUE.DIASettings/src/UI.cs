/*
 * Stores whether WinForms radio buttons and check boxes are checked as "true"/"false" text in
 * Options, keyed by DiaSettingsForm._deviceID and a tag, and reads it back.
 */
using System.Windows.Forms;
using ZendaLin;

namespace IXVEVO.CUE.DIASettings
{
    public class UI
    {
        static public void LoadRadio(string tag, RadioButton radio, bool defaultValue)
        {
            string dflt = defaultValue ? "true" : "false";
            // Only an exact, case-sensitive "true" checks the radio, so "True" leaves it
            // unchecked.
            radio.Checked = (Options.GetOption(DiaSettingsForm._deviceID, tag, dflt) == "true");
        }
        static public void SaveRadio(string tag, RadioButton radio)
        {
            Options.SetOption(DiaSettingsForm._deviceID, tag, radio.Checked ? "true" : "false");
        }

        static public void LoadCheck(string tag, CheckBox box, bool defaultValue)
        {
            string dflt = defaultValue ? "true" : "false";
            // A missing option yields dflt, so defaultValue decides the first state.
            box.Checked = (Options.GetOption(DiaSettingsForm._deviceID, tag, dflt) == "true");
        }
        static public void SaveCheck(string tag, CheckBox box)
        {
            Options.SetOption(DiaSettingsForm._deviceID, tag, box.Checked ? "true" : "false");
        }
    }
}
