/*
 * ScriptableObject that keeps a list of event entries, each with intro text, buttons, result texts
 * and rewards. Parse rebuilds the entry at currentEventIndex from the Resources text asset
 * Events\Event. It reads "key: value" lines, finds the key by case-insensitive substring and fills
 * in intro texts, button labels, result texts and rewards. AddSpace re-runs the
 * semicolon-to-newline formatting on that entry's English texts. The nested serializable classes
 * describe one event, its buttons and their equipment rewards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


[CreateAssetMenu]
public class RogueliteEventSettings : ScriptableObject
{
    /// <summary>
    /// Selects the entry that Parse and AddSpace overwrite; it must be below settings.Count or
    /// indexing throws.
    /// </summary>
    public int currentEventIndex = 0;
    public List<RogueliteEventData> settings = new List<RogueliteEventData>();

    public void Parse()
    {
        // The whole entry is replaced, so buttons from an earlier parse are gone before the
        // BUTTONS line adds new ones.
        settings[currentEventIndex] = new RogueliteEventData();
        TextAsset textAsset;
        List<string> liString;
        textAsset = (TextAsset)Resources.Load("Events" + "\\" + "Event", typeof(TextAsset));
        // The text is split on '\n' only; the Trim calls on key and value remove the carriage
        // returns left by CRLF files.
        liString = new List<string>(textAsset.text.Split('\n'));
        foreach (string text in liString)
        {
            if (text.Trim() != "")
            {
                // Every non-blank line needs a ':'. Otherwise IndexOf returns -1 and Substring
                // throws. The key is upper-cased so matching ignores case, while the value keeps
                // its case.
                string item = text.Substring(0, text.IndexOf(':')).Trim().ToUpper();
                string value = text.Substring(text.IndexOf(':') + 1, text.Length - text.IndexOf(':') - 1).Trim();
                // Matching uses Contains, so branch order decides the branch. Length > 5 excludes
                // a bare INTRO key. An intro key with neither RU nor EN in it is ignored.
                if (item.Length > 5 && item.Contains("Intro".ToUpper()))
                {
                    if (item.Contains("introru".ToUpper()))
                    {
                        // Each ';' segment is followed by a newline: "a;b" becomes "a\nb\n".
                        string[] temp_ru = value.Split(';');
                        settings[currentEventIndex].introRU = "";
                        foreach (var vv in temp_ru)
                        {
                            settings[currentEventIndex].introRU += vv + "\n";
                        }
                    }
                    else if (item.Contains("introen".ToUpper()))
                    {
                        string[] temp_eng = value.Split(';');
                        settings[currentEventIndex].introEN = "";
                        foreach (var vv in temp_eng)
                        {
                            settings[currentEventIndex].introEN += vv + "\n";
                        }
                    }
                }
                else if (item.Contains("Buttons".ToUpper()))
                {
                    // "BUTTONS: 3" appends three empty buttons. This line must come before any
                    // BTN, RESULT or RESOURCES line, because those index into the list.
                    for (int i = 0; i < int.Parse(value.Trim()); i++)
                    {
                        RogueliteEventData.RogueliteButton button = new RogueliteEventData.RogueliteButton();
                        settings[currentEventIndex].buttons.Add(button);
                    }
                }
                else if (item.Contains("Btn".ToUpper()))
                {
                    // The button index is the key's last character, so only 0–9 work: "BTN1: Да;
                    // Yes" sets buttons[1] to RU "Да" and EN "Yes". A value without ';' throws.
                    int btn_id = int.Parse(item.Substring(item.Length - 1, 1));
                    string[] temp = value.Split(';');
                    settings[currentEventIndex].buttons[btn_id].textRU = temp[0].Trim();
                    settings[currentEventIndex].buttons[btn_id].textEN = temp[1].Trim();
                }
                else if (item.Contains("Result".ToUpper()))
                {
                    // Positions are fixed after the six letters of RESULT. "RESULT2RU" reads index
                    // 2 and suffix RU; any other suffix goes to the English text. Keys shorter
                    // than nine characters throw.
                    int btn_id = int.Parse(item.Substring(6, 1));
                    if (item.Substring(7, 2) == "RU")
                    {
                        string[] temp_ru = value.Split(';');
                        settings[currentEventIndex].buttons[btn_id].textResultRU = "";
                        foreach (var vv in temp_ru)
                        {
                            settings[currentEventIndex].buttons[btn_id].textResultRU += vv + "\n";
                        }
                    }
                    else
                    {
                        string[] temp_eng = value.Split(';');
                        settings[currentEventIndex].buttons[btn_id].textResultEN = "";
                        foreach (var vv in temp_eng)
                        {
                            settings[currentEventIndex].buttons[btn_id].textResultEN += vv + "\n";
                        }
                    }
                }
                else if (item.Contains("Resources".ToUpper()))
                {
                    // Like BTN, the last key character picks the button. "RESOURCES0: EXP 5; FUEL
                    // 3" sets exp 5 and fuel 3 on button 0.
                    int btn_id = int.Parse(item.Substring(item.Length - 1, 1));
                    string[] temp = value.Split(';');
                    foreach(var pp in temp)
                    {
                        // Each entry is upper-cased and split on single spaces; tokens that match
                        // no branch are skipped silently.
                        string[] strs = pp.Trim().ToUpper().Split(' ');
                        if(strs[0] == "EQUIP")
                        {
                            // The file's equipment id is 1-based: "EQUIP 3 1 2" gives enum value
                            // 2, count 1 and tickCount 2. Equipment and points are appended, while
                            // exp, fuel and reroll overwrite.
                            settings[currentEventIndex].buttons[btn_id].equipments.Add(new RogueliteEventData.RogueliteButton.Equipment((RogueliteEquipmentName)(int.Parse(strs[1]) - 1), int.Parse(strs[2]), int.Parse(strs[3])));
                        }
                        else if(strs[0] == "EXP")
                        {
                            settings[currentEventIndex].buttons[btn_id].exp = int.Parse(strs[1]);
                        }
                        else if(strs[0] == "FUEL")
                        {
                            settings[currentEventIndex].buttons[btn_id].fuel = int.Parse(strs[1]);
                        }
                        else if(CheckName(strs[0]))
                        {
                            // The name token goes to EnumFeatures.GetEnum, with CharacterName.Null
                            // as the fallback value.
                            settings[currentEventIndex].buttons[btn_id].points.Add(new ProgressSaveData.CharacterPoints(EnumFeatures.GetEnum<CharacterName>(strs[0], CharacterName.Null, true), int.Parse(strs[1])));
                        }
                        else if(strs[0] == "REROLL")
                        {
                            settings[currentEventIndex].buttons[btn_id].reroll = int.Parse(strs[1]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only the English intro and English result texts are reformatted; the RU texts and button
    /// labels stay as they are. A null text makes Trim throw.
    /// </summary>
    public void AddSpace()
    {
        settings[currentEventIndex].introEN = OnAddSpace(settings[currentEventIndex].introEN);
        foreach (RogueliteEventData.RogueliteButton button in settings[currentEventIndex].buttons)
        {
            button.textResultEN = OnAddSpace(button.textResultEN);
        }
    }

    /// <summary>
    /// "a;b" becomes "a\nb\n". Text already parsed has no ';', so "x\n" is trimmed to "x" and
    /// returned as "x\n".
    /// </summary>
    public string OnAddSpace(string s)
    {
            string[] temp_ru;
            temp_ru = s.Trim().Split(';');
            string str = "";
            foreach (var vv in temp_ru)
            {             
                str += vv + "\n";
            }
            return str;
    }

    /// <summary>
    /// Exact match against seven upper-case names; Parse upper-cases each token before calling
    /// this.
    /// </summary>
    private bool CheckName(string text)
    {
        if (text == ("SYNTY") || text == "SASHA"
                        || text == "CAELUM" || text == "ALICE"
                        || text == "MILLY" || text == "JESSY"
                        || text == "BAIRA")
        {
            return true;
        }
        return false;

    }

    [System.Serializable]
    public class RogueliteEventData
    {
        public string eventName;
        public string introRU;
        public string introEN;
        public List<RogueliteButton> buttons = new List<RogueliteButton>();

        [System.Serializable]
        public class RogueliteButton
        {
            public string textEN;
            public string textRU;
            public string textResultEN;
            public string textResultRU;
            public int exp;
            public int fuel;
            public int reroll;
            public List<ProgressSaveData.CharacterPoints> points = new List<ProgressSaveData.CharacterPoints>();
            public List<Equipment> equipments = new List<Equipment>();

            [System.Serializable]
            public class Equipment
            {
                public RogueliteEquipmentName name;
                public int count;
                public int tickCount;

                public Equipment(RogueliteEquipmentName name, int count, int tickCount)
                {
                    this.name = name;
                    this.count = count;
                    this.tickCount = tickCount;
                }
            }
        }
    }
}
