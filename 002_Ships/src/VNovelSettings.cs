/*
 * Stores the novel scripts and builds one of them from a text asset loaded from Resources. Parse
 * replaces the entry at currentNovelIndex and reads the asset line by line. It appends commands to
 * the branch chosen by the last branch line, tracking its place with branchNum,
 * currentIndexCommand, the positions list and a buttons-mode flag. Dialogue lines come in pairs:
 * the first creates a text command and the second completes it. GetCurrentNovel, GetName and
 * GetScene are lookups, and the serializable classes below describe the stored data.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[CreateAssetMenu]
public class VNovelSettings : ScriptableObject
{
    public List<NovelData> novel = new List<NovelData>();
    /// <summary>
    /// Index of the entry that Parse rebuilds and GetCurrentNovel returns.
    /// </summary>
    public int currentNovelIndex = 0;

    /// <summary>
    /// Names from the last pos line, in order; GetPosition returns an index into this list.
    /// </summary>
    private List<string> positions = new List<string>();
    /// <summary>
    /// Index of the current command in the current branch's list. Every Add* helper increments it,
    /// and it resets to 0 on each branch line. While a dialogue pair is half read, it points at the
    /// pending text command.
    /// </summary>
    private int currentIndexCommand = 0;
    /// <summary>
    /// Number from the last branch line. It is used directly as an index into branches, so branch
    /// lines must be numbered 0, 1, 2 and so on in file order.
    /// </summary>
    private int branchNum;

    public NovelData GetCurrentNovel()
    {
        // An index at or past the end of the list gives null.
        if (novel.Count > currentNovelIndex)
        {
            return novel[currentNovelIndex];
        }

        return null;
    }

    public void Parse()
    {
        // Requires novel to already hold an element at currentNovelIndex. The new NovelData starts
        // with no branches and a null name.
        novel[currentNovelIndex] = new NovelData();

        currentIndexCommand = 0;
        TextAsset textAsset = (TextAsset)Resources.Load("Novel\\Novel", typeof(TextAsset));
        string textFileContent = textAsset.text;
        // Splitting on '\n' leaves a trailing '\r' on CRLF lines; the Trim calls below remove it.
        List<string> commands = new List<string>(textFileContent.Split('\n'));
        // The first line of the file is skipped.
        commands.RemoveAt(0);
        bool isOne = false;
        var buttons = false;
        foreach (var command in commands)
        {
            if (command.Trim() != "")
            {
                // Each non-blank line has the form KEY:text and is split at the first colon. A
                // line with no colon makes IndexOf return -1, and Substring then throws. The key
                // is trimmed and uppercased, so keyword matching ignores case: "Background:
                // Forest" gives the key BACKGROUND and the text Forest.
                var character = command.Substring(0, command.IndexOf(':')).Trim().ToUpper();
                var text = command.Substring(command.IndexOf(':') + 1, command.Length - command.IndexOf(':') - 1).Trim();

                if (character == "branch".ToUpper())
                {
                    // int.Parse throws on a non-number. A new BranchData is appended whatever the
                    // number is, and the command counter restarts.
                    branchNum = int.Parse(text);
                    novel[currentNovelIndex].branches.Add(new BranchData());
                    currentIndexCommand = 0;
                    buttons = false;
                }

                else if (character == "buttons".ToUpper())
                {
                    // Enters buttons mode. Following lines that are not keywords become button
                    // commands until another keyword line.
                    buttons = true;
                }

                else if (character == "pos".ToUpper())
                {
                    // The text is split on single spaces. For example, "pos: B SY" adds one clear
                    // command, then one add-position command per name, leaving positions as [B,
                    // SY].
                    var arrPos = new List<string>(text.Split(' '));
                    positions.Clear();
                    AddNewCommand(VNovelCommand.ClearPositionsCommand);

                    foreach (var pos in arrPos)
                    {
                        positions.Add(pos.Trim().ToUpper());
                        AddPos(pos.Trim().ToUpper());
                    }
                    buttons = false;
                }

                else if (character == "background".ToUpper())
                {
                    AddBackground(text);
                    buttons = false;
                }

                else if (character == "points".ToUpper())
                {
                    AddPoints(text);
                    buttons = false;
                }

                else if (character == "constructor".ToUpper())
                {
                    AddLoadConstructor();
                    buttons = false;
                }

                else if (!buttons && branchNum != -1)
                {
                    // isOne flips on each dialogue line. The first line of a pair (true) creates
                    // the text command and sets textRU; the second sets textEN and advances the
                    // counter.
                    isOne = !isOne;
                    AddText(character, text, isOne, GetPosition(character));
                }

                else if (buttons)
                {
                    // The key and the text swap roles in AddButton; see the example there.
                    AddButton(character, text);
                }
            }
        }
    }

    private void AddLoadConstructor()
    {
        NovelCommandsData commandsData = new NovelCommandsData();
        commandsData.command = VNovelCommand.LoadConstructorCommand;

        novel[currentNovelIndex].branches[branchNum].commands.Add(commandsData);

        currentIndexCommand++;
    }

    private void AddBackground(string name)
    {
        NovelCommandsData commandsData = new NovelCommandsData();
        commandsData.command = VNovelCommand.BackgroundCommand;

        commandsData.branch = branchNum;
        // The background name goes into both language fields.
        commandsData.textEN = name;
        commandsData.textRU = name;

        novel[currentNovelIndex].branches[branchNum].commands.Add(commandsData);

        currentIndexCommand++;
    }

    private void AddNewCommand(VNovelCommand commandName)
    {
        NovelCommandsData commandsData = new NovelCommandsData();
        commandsData.command = commandName;

        commandsData.branch = branchNum;

        novel[currentNovelIndex].branches[branchNum].commands.Add(commandsData);

        currentIndexCommand++;
    }

    private void AddPos(string pos)
    {
        NovelCommandsData commandsData = new NovelCommandsData();
        commandsData.command = VNovelCommand.AddPositionCommand;

        commandsData.branch = branchNum;
        CharacterPositionName enum1 = pos.ToUpper().GetEnum<CharacterPositionName>(
            CharacterPositionName.A0);
        commandsData.characterPositionName = enum1;

        novel[currentNovelIndex].branches[branchNum].commands.Add(commandsData);

        currentIndexCommand++;
    }

    /// <summary>
    /// Stores text + ":" + buttonBranch. Parse passes the line's key as text and the line's text as
    /// buttonBranch, so the line "2: Go left" in buttons mode is stored as "Go left:2".
    /// </summary>
    private void AddButton(string text, string buttonBranch)
    {
        NovelCommandsData commandsData = new NovelCommandsData();
        commandsData.command = VNovelCommand.ButtonCommand;

        commandsData.branch = branchNum;
        commandsData.textEN = buttonBranch + ":" + text;
        commandsData.textRU = buttonBranch + ":" + text;
        novel[currentNovelIndex].branches[branchNum].commands.Add(commandsData);

        currentIndexCommand++;
    }

    private void AddText(string character, string text, bool isRusText, int pos)
    {
        // Replaces a leading Cyrillic А, С or М with the matching Latin letter, so speaker keys
        // typed in either script convert to the same enum name.
        var startChar = character.Substring(0, 1);
        var endChar = character.Substring(1, character.Length - 1);
        switch (startChar)
        {
            case "А":
                character = "A" + endChar;
                break;
            case "С":
                character = "C" + endChar;
                break;
            case "М":
                character = "M" + endChar;
                break;
        }

        CharacterPositionName enum1 = character.ToUpper().GetEnum<CharacterPositionName>(
            CharacterPositionName.A0);

        // The first line of a pair creates the command at index currentIndexCommand, and the
        // second writes into that same command. For example, in a branch holding one background
        // command, the first line adds a text command at index 1 and sets its textRU. The second
        // line sets textEN at index 1 and moves the counter to 2.
        if (isRusText)
        {
            NovelCommandsData commandsData = new NovelCommandsData();
            commandsData.position = pos;
            commandsData.characterPositionName = enum1;

            commandsData.command = VNovelCommand.TextCommand;

            commandsData.branch = branchNum;


            novel[currentNovelIndex].branches[branchNum].commands.Add(commandsData);
        }

        if (!isRusText)
        {
            novel[currentNovelIndex].branches[branchNum].commands[currentIndexCommand].textEN = text;
            currentIndexCommand++;
        }
        else
        {
            novel[currentNovelIndex].branches[branchNum].commands[currentIndexCommand].textRU = text;
        }
    }

    private void AddPoints(string text)
    {
        NovelCommandsData commandsData = new NovelCommandsData();
        commandsData.command = VNovelCommand.AddPointsCommand;

        commandsData.branch = branchNum;
        commandsData.textEN = text.Trim();
        commandsData.textRU = text.Trim();

        novel[currentNovelIndex].branches[branchNum].commands.Add(commandsData);

        currentIndexCommand++;
    }

    /// <summary>
    /// Finds the speaker's slot in the last pos list by first letter, also comparing the second
    /// letter when both start with S. It returns 0 when nothing matches, which is also the first
    /// slot's index. For example, positions [B, SY] with speaker SY gives 1.
    /// </summary>
    private int GetPosition(string s)
    {
        for (int i = 0; i < positions.Count; i++)
        {
            if (s[0] == positions[i][0])
            {
                if (s[0] == 'S')
                {
                    if (s[1] == positions[i][1])
                    {
                        return i;
                    }
                }
                else
                {
                    return i;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Maps a speaker key to a display name by its first letter, or its first two letters when it
    /// starts with S. Unmatched keys, including S followed by anything but A or Y, give an empty
    /// string.
    /// </summary>
    public string GetName(string s)
    {
        var st = s.ToUpper();
        if (st[0] == 'B')
        {
            return "Baira";
        }
        else if (st[0] == 'C')
        {
            return "Caelum";
        }
        else if (st[0] == 'M')
        {
            return "Milly";
        }
        else if (st[0] == 'S')
        {
            if (st[1] == 'A')
            {
                return "Sasha";
            }
            else if (st[1] == 'Y')
            {
                return "Synty";
            }
        }
        else if (st[0] == 'A')
        {
            return "Alice";
        }
        else if (st[0] == 'J')
        {
            return "Jessy";
        }

        return "";
    }

    /// <summary>
    /// Linear search by name. It returns 0 both for a match at index 0 and for no match.
    /// </summary>
    public int GetScene(string name)
    {
        for (int i = 0; i < novel.Count; i++)
        {
            if (novel[i].name == name)
            {
                return i;
            }
        }

        return 0;
    }
}

/// <summary>
/// Serializable so Unity stores these lists inside the asset.
/// </summary>
[Serializable]
public class NovelData
{
    public string name;
    public List<BranchData> branches = new List<BranchData>();
}

[Serializable]
public class BranchData
{
    public List<NovelCommandsData> commands = new List<NovelCommandsData>();
}

/// <summary>
/// One step of a branch; which fields Parse fills depends on command. Text commands get position
/// and characterPositionName, and button commands get "text:key" in both language fields.
/// </summary>
[Serializable]
public class NovelCommandsData
{
    public string name;
    public float count;
    public int branch;
    public int position;
    public CharacterPositionName characterPositionName;
    public bool isButtons;
    public string textRU;
    public string textEN;
    public VNovelCommand command;
}

[Serializable]
public class NovelTextAndCharacter
{
    public CharacterPositionName position;
    public int pos;
    public string text;

    public NovelTextAndCharacter(CharacterPositionName position, string text, int pos)
    {
        this.position = position;
        this.text = text;
        this.pos = pos;
    }
}
