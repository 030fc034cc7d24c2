/*
 * Loads quest JSON into QuestData, first renaming spaced keys such as "Menu Text" to the field
 * names used in GameQuests, such as MenuText.
 */
using GameQuests;
using UnityEngine;

public static class QuestDataLoader
{
    public static QuestData LoadQuestData(string _name)
    {
        var txtAsset = DataLoader.LoadDataFile(_name, "quests", "Quests/QuestTemplate");
        return JsonBuilder.LoadData<QuestData>(null, txtAsset, GetReplacementRules());
    }

    public static StringReplacementRules[] GetReplacementRules()
    {
        return new[]
            {
                    new StringReplacementRules("Menu Text", "MenuText"),
                    new StringReplacementRules("Dialogue Text", "DialogueText"),
                    new StringReplacementRules("Primary Race", "PrimaryRace"),
            };
    }
}
