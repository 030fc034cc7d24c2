/// <summary>
/// Runs the commands written in a node's Mood field on QuestCanvas.Instance, separated by ';',
/// e.g. "GoTo 1 12; ExitQuest". Other words (a plain mood) are ignored.
/// </summary>
public static class MoodCommands
{
    public static void ExecuteMoodCommands(string mood)
    {
        if (string.IsNullOrEmpty(mood))
        {
            return;
        }
        foreach (var command in mood.Split(';'))
        {
            var words = command.Trim().Split(' ');
            switch (words[0])
            {
                case "GoTo":
                    // GoTo conversationID nodeID
                    QuestCanvas.Instance.GoTo(int.Parse(words[1]), int.Parse(words[2]));
                    break;
                case "SuspendQuest":
                    QuestCanvas.Instance.SuspendQuest(string.Join(" ", words, 1, words.Length - 1));
                    break;
                case "ExitQuest":
                    QuestCanvas.Instance.ExitQuest();
                    break;
            }
        }
    }
}
