/*
 * Runs a quest dialog scene. It loads QuestData and spawns a speech canvas above each scene actor,
 * then a coroutine walks the dialog graph node by node. Each pass either lets the player pick an
 * answer through a QuestTextBlock or shows the matching lines for the player and the other actors,
 * then waits for a display time or a click and moves to the next node. The loop, GoTo and the node
 * lookup all write the shared currentConversationID and currentNodeID. answerNode and isAnswerDone
 * hand the player's choice from QuestTextBlock back to the waiting loop.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using GameQuests;
using Outback.GameEvents;
using UnityEngine;

public class QuestCanvas : MonoBehaviour
{
    [SerializeField] private string m_QuestName = string.Empty;
    [SerializeField] private QuestActorCanvas m_BaseActorCanvas;
    [SerializeField] private GameEvent_EnableObject m_Event;

    /// <summary>
    /// Index 0 is used as the player when showing the player's lines; entries from index 1 are
    /// matched against nodes whose actor is named like "Actor N".
    /// </summary>
    public List<Actor> SceneActors = new List<Actor>();

    /// <summary>
    /// One speech canvas per SceneActors entry, found later by ActorName, so duplicate names
    /// resolve to the first canvas.
    /// </summary>
    private List<QuestActorCanvas> gameActors = new List<QuestActorCanvas>();
    private int playerIndex;
    /// <summary>
    /// Set by initActors to the last scene actor whose name contains "Player"; stays null if there
    /// is none.
    /// </summary>
    private string playerName;
    private int countDialog = 0;

    /// <summary>
    /// SetAnswer fills this and raises isAnswerDone; the loop polls the flag each frame and resets
    /// it before using the node.
    /// </summary>
    private DialogNodes answerNode = null;
    private bool isAnswerDone = false;
    [SerializeField] private QuestTextBlock m_BaseTextBlock;
    private QuestTextBlock currentTextBlock;

    public static QuestCanvas Instance;
    /// <summary>
    /// When set before Start, this replaces file loading entirely and is used as the live quest
    /// data.
    /// </summary>
    public static QuestData TestQuestData;

    //у кожного беседы есть свои ноды.
    //свойста ноды беседы нумеруются с 0 сначала беседы
    private int currentConversationID;
    private int currentNodeID;

    private QuestData data;

    private void Awake()
    {
        Instance = this;
        m_BaseTextBlock.gameObject.SetActive(false);
    }

    private void Start()
    {
        // Static test data takes priority over the serialized quest name.
        if (TestQuestData != null)
        {
            StartTestQuest();
            return;
        }

        if (string.IsNullOrEmpty(m_QuestName))
        {
            StartQuest();
        }
        else
        {
            StartQuest(m_QuestName);
        }
    }

    public void StartQuest(string name = "QuestTemplate")
    {
        // Loads the named text asset with a fallback to the template, then parses it with the key
        // renaming rules from QuestDataLoader.
        var txtAsset = DataLoader.LoadDataFile(name, "Quests", "Quests/QuestTemplate");
        data = JsonBuilder.LoadData(data, txtAsset, QuestDataLoader.GetReplacementRules());

        if (data == null)
        {
            print($"Quest {name} not loaded");
            return;
        }

        // Title is replaced by the requested name, whatever the file contains.
        data.Title = name;

        // The start is conversation 1, node 0; getNode falls back to the first conversation when
        // no conversation has ID 1.
        currentConversationID = 1;
        currentNodeID = 0;
        initActors();
        StartCoroutine(nodeRoutine());
    }

    public void StartTestQuest()
    {
        data = TestQuestData;
        currentConversationID = 1;
        currentNodeID = 0;
        initActors();
        StartCoroutine(nodeRoutine());
    }

    /// <summary>
    /// Each pass resolves the current node and ends the quest when that node has no outgoing links.
    /// Otherwise the first link's destination is the default next node, which is replaced by the
    /// player's answer or by the first line shown.
    /// </summary>
    IEnumerator nodeRoutine()
    {
        while (true)
        {
            //Узлы идут по порядку и привязаны к диалогу, в котором имеется начальный стартовый узел (root)
            var node = getNode(currentConversationID, currentNodeID);
            //если в диалоге уже закончились варианты ответов - заканчиваем
            if (node.OutgoingLinks.Length == 0)
            {
                break;
            }

            // A "Selector" node is swapped for one of its branches, chosen by the player and the
            // actors present, before its links are followed.
            if (node.Fields.Title == "Selector")
            {
                node = getSelectorNode(node);
                if (node.OutgoingLinks.Length == 0)
                {
                    break;
                }
            }
            var mainNode = getNode(node.OutgoingLinks[0].DestinationConvoID, node.OutgoingLinks[0].DestinationDialogID);
            var outNodes = new List<DialogNodes>();

            //если это диалог игрока - показать варианты ответа
            if (node.IsGroup && getActorName(node.Fields.Actor).Contains("Player"))
            {
                // A group node spoken by a player actor means its links are answer choices, so the
                // loop blocks until SetAnswer is called from the text block.
                buildNextQuestBlock(node);
                while (!isAnswerDone) // проверяем закончил ли игрок ответ
                {
                    yield return null;
                }
                isAnswerDone = false;
                // The chosen answer becomes the next node and is spoken on SceneActors[0]'s
                // canvas.
                mainNode = answerNode;
                outNodes.Add(mainNode);
                showPlayerAnswer(mainNode);
            }
            else
            {
                // Every non-group destination that matches the player or a scene actor is shown at
                // once. The first one collected, which is the player's line if there is one,
                // decides where the dialog continues.
                showNodes(node, out outNodes);
                if (outNodes.Count > 0)
                {
                    mainNode = outNodes[0];
                }
            }

            // The wait comes from the node's Description as seconds, or 3 if it doesn't parse;
            // group nodes wait zero, so their choices appear on the next pass.
            var timer = getTimeShowDialog(mainNode);
            if (mainNode.IsGroup)
            {
                timer = 0;
            }

            // timer becomes an absolute deadline; for example, a Description of "2.5" at Time.time
            // 10 waits until 12.5.
            timer += Time.time;

            while (Time.time <= timer)
            {
                yield return null;
                // A left-button release ends the wait early and hides every speech canvas.
                if (Input.GetMouseButtonUp(0))
                {
                    foreach (var actorCanvas in gameActors)
                    {
                        actorCanvas.gameObject.SetActive(false);
                    }
                    break;
                }
            }

            // Advancing sets both IDs from the chosen node, overriding the conversation ID that
            // getNode changed during its lookups.
            currentNodeID = mainNode.ID;
            currentConversationID = mainNode.ConversationID;
            // Mood commands run after the wait, once for each node shown in this pass.
            checkMoodComands(outNodes);
        }
    }

    private void checkMoodComands(List<DialogNodes> nodes)
    {
        foreach (var node in nodes)
        {
            MoodCommands.ExecuteMoodCommands(node.Fields.Mood);
        }
    }

    /// <summary>
    /// Takes effect when nodeRoutine next reads the IDs at the top of a pass; a call made while a
    /// pass is waiting is overwritten when that pass ends.
    /// </summary>
    public void GoTo(int converID, int nodeID)
    {
        currentConversationID = converID;
        currentNodeID = nodeID;
    }

    private void showPlayerAnswer(DialogNodes answerNode)
    {
        showActorDialog(SceneActors[0].ActorName, answerNode);
    }

    //ищем ноду с именем текущего актера
    private DialogNodes getShownActorNode(Actor sceneActor, OutgoingLinks[] links)
    {
        // Returns and shows the first non-group destination spoken by this scene actor. A name
        // with a numeric second word, such as "Actor 2", matches by index, so it means
        // SceneActors[2]; any other name containing "Actor" must equal ActorName exactly.
        foreach (var link in links)
        {
            var destNode = getNode(link.DestinationConvoID, link.DestinationDialogID);
            if (destNode.IsGroup)
            {
                continue;
            }
            var name = getActorName(destNode.Fields.Actor);
            if (!name.Contains("Actor"))
            {
                continue;
            }
            var names = name.Split(' ');
            int number;
            if (names.Length > 1 && int.TryParse(names[1], out number))
            {
                string actorName = $"Actor {SceneActors.IndexOf(sceneActor)}";
                if (name == actorName)
                {
                    showActorDialog(sceneActor.ActorName, destNode);
                    return destNode;
                }
            }
            else
            {
                if (name == sceneActor.ActorName)
                {
                    showActorDialog(sceneActor.ActorName, destNode);
                    return destNode;
                }
            }
        }
        return null;
    }

    //ищем ноду с именем игрока
    private DialogNodes getShownPlayerNode(OutgoingLinks[] links)
    {
        // The first pass wants a line whose actor name equals the full playerName, and runs only
        // when that name contains a space, as in "Player 2". The second pass accepts a line by the
        // plain "Player" actor. Either line is shown on SceneActors[0]'s canvas.
        foreach (var link in links)
        {
            var destNode = getNode(link.DestinationConvoID, link.DestinationDialogID);
            if (destNode.IsGroup)
            {
                continue;
            }
            var name = getActorName(destNode.Fields.Actor);
            if (!name.Contains("Player"))
            {
                continue;
            }
            var playerNames = playerName.Split(' ');
            if (playerNames.Length > 1)
            {
                if (getActorName(destNode.Fields.Actor) == playerName)
                {
                    showActorDialog(SceneActors[0].ActorName, destNode);
                    return destNode;
                }
            }
        }

        //ищем ноду с играющим игроком
        foreach (var link in links)
        {
            var destNode = getNode(link.DestinationConvoID, link.DestinationDialogID);
            if (destNode.IsGroup)
            {
                continue;
            }
            if (getActorName(destNode.Fields.Actor) == "Player")
            {
                showActorDialog(SceneActors[0].ActorName, destNode);
                return destNode;
            }
        }
        return null;
    }

    /// <summary>
    /// Collects at most one line for the player and one for each other scene actor, showing each as
    /// it is found; the player's line, if any, comes first.
    /// </summary>
    private void showNodes(DialogNodes node, out List<DialogNodes> targetNodes)
    {
        targetNodes = new List<DialogNodes>();
        var maybeNode = getShownPlayerNode(node.OutgoingLinks);
        if (maybeNode != null)
        {
            targetNodes.Add(maybeNode);
        }

        for (int i = 1; i < SceneActors.Count; i++)
        {
            maybeNode = getShownActorNode(SceneActors[i], node.OutgoingLinks);
            if (maybeNode != null)
            {
                targetNodes.Add(maybeNode);
            }
        }
    }

    private void showActorDialog(string actorName, DialogNodes node)
    {
        // The canvas is picked by ActorName, and the same Description seconds used for the loop's
        // wait are passed on as the display time.
        var actor = gameActors.Find(x => x.ActorName == actorName);
        actor.gameObject.SetActive(true);

        float dialogTime = getTimeShowDialog(node);
        string dialogText = loadQuestText(node);
        actor.Show(dialogText, dialogTime);
    }

    /// <summary>
    /// Linear scan over the loaded actors; an unknown ID gives an empty string, which fails the
    /// "Player" and "Actor" checks.
    /// </summary>
    private string getActorName(int actorID)
    {
        foreach (var actor in data.Assets.Actors)
        {
            if (actorID == actor.ID)
            {
                return actor.Fields.Name;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Skips link 0, which is the default. Among the rest, picks the first destination whose actor
    /// is the current player and whose conversant name has a space and names a present actor.
    /// "Actor N" matches when N is a valid SceneActors index; any other such name must equal an
    /// actor's ActorName. Otherwise it falls back to link 0's destination.
    /// </summary>
    private DialogNodes getSelectorNode(DialogNodes node)
    {
        for (int i = 1; i < node.OutgoingLinks.Length; i++)
        {
            var outNode = node.OutgoingLinks[i];
            var destinationNode = getNode(outNode.DestinationConvoID, outNode.DestinationDialogID);
            var actorName = getActorName(destinationNode.Fields.Actor);
            var conversantName = getActorName(destinationNode.Fields.Conversant);
            if (actorName != playerName)
            {
                continue;
            }
            foreach (var actor in SceneActors)
            {
                var actorNames = conversantName.Split(' ');
                if (actorNames.Length > 1)
                {
                    int number;
                    if (int.TryParse(actorNames[1], out number))
                    {
                        string name = $"Actor {SceneActors.IndexOf(actor)}";
                        if (conversantName == name)
                        {
                            return destinationNode;
                        }
                    }
                    else
                    {
                        if (conversantName == actor.ActorName)
                        {
                            return destinationNode;
                        }
                    }
                }
            }
        }
        return getNode(node.OutgoingLinks[0].DestinationConvoID, node.OutgoingLinks[0].DestinationDialogID);
    }

    /// <summary>
    /// Description holds seconds in invariant format, so "1.5" parses the same on any locale; empty
    /// or non-numeric text gives 3.
    /// </summary>
    private float getTimeShowDialog(DialogNodes node)
    {
        float dialogTime = 0f;
        if (!float.TryParse(node.Fields.Description, NumberStyles.Float, CultureInfo.InvariantCulture, out dialogTime))
        {
            dialogTime = 3f;
        }
        return dialogTime;
    }

    /// <summary>
    /// Each scene actor needs a Collider. Its canvas sits at the bounds center raised by the full
    /// height plus 0.2, so a center y of 1 and a height of 2 put it at y 3.2. Canvases start hidden
    /// until showActorDialog turns them on.
    /// </summary>
    private void initActors()
    {
        gameActors = new List<QuestActorCanvas>();
        foreach (var actor in SceneActors)
        {
            var bounds = actor.GetComponent<Collider>().bounds;
            Vector3 position = bounds.center + new Vector3(0, bounds.size.y + 0.2f, 0);
            var actorCanvas = Instantiate(m_BaseActorCanvas, position, actor.transform.rotation);
            actorCanvas.ActorMark = actor.ActorMark;
            actorCanvas.ActorName = actor.ActorName;
            actorCanvas.gameObject.SetActive(false);

            gameActors.Add(actorCanvas);

            if (actor.ActorName.Contains("Player"))
            {
                playerName = actor.ActorName;
            }
        }
    }

    /// <summary>
    /// Choice nodes keep their prompt in Description, and copying it into DialogueText lets
    /// loadQuestText return it. This mutates the shared node, including TestQuestData when that is
    /// the source.
    /// </summary>
    private void setDialogTextFromDiscription(DialogNodes node)
    {
        node.Fields.DialogueText = node.Fields.Description;
    }

    /// <summary>
    /// nm is the button index, which equals the link index because loadQuestAnswers builds the
    /// buttons from OutgoingLinks in order.
    /// </summary>
    public void SetAnswer(int nm, DialogNodes node)
    {
        answerNode = getNode(node.OutgoingLinks[nm].DestinationConvoID, node.OutgoingLinks[nm].DestinationDialogID);

        isAnswerDone = true;
    }

    private void buildNextQuestBlock(DialogNodes node)
    {
        setDialogTextFromDiscription(node);

        // The text block is cloned from the hidden template under the root transform and destroys
        // itself once an answer is pressed.
        var go = Instantiate(m_BaseTextBlock.gameObject, transform.root);
        go.SetActive(true);

        currentTextBlock = go.GetComponent<QuestTextBlock>();
        string text = loadQuestText(node);
        string[] targetAnswers = loadQuestAnswers(node);
        currentTextBlock.SetTextBlock(text, targetAnswers, node);
    }

    public void SuspendQuest(string _data)
    {
        ExitQuest();
    }

    /// <summary>
    /// Stops the dialog loop before destroying canvases, then ends the linked event, removes every
    /// spawned speech canvas and finally this object.
    /// </summary>
    public void ExitQuest()
    {
        StopAllCoroutines();
        if (m_Event)
        {
            m_Event.StopEvent();
        }
        foreach (var actor in gameActors)
        {
            Destroy(actor.gameObject);
        }
        Destroy(gameObject);
    }

    private string loadQuestText(DialogNodes node)
    {
        if (node == null)
        {
            return string.Empty;
        }

        return node.Fields.DialogueText;
    }

    /// <summary>
    /// Answers come in link order, including link 0, so each button index maps straight to an
    /// OutgoingLinks index.
    /// </summary>
    private string[] loadQuestAnswers(DialogNodes node)
    {
        var targetAnswers = new List<string>();
        foreach (var outNode in node.OutgoingLinks)
        {
            var destNode = getNode(outNode.DestinationConvoID, outNode.DestinationDialogID);
            targetAnswers.Add(destNode.Fields.MenuText);
        }
        return targetAnswers.ToArray();
    }

    /// <summary>
    /// Finds the conversation by ID, falling back to the first one when none matches, then finds
    /// the node by ID within it, returning null if it is absent. Every lookup also sets
    /// currentConversationID to the found conversation's ID, or to 0 on fallback.
    /// </summary>
    DialogNodes getNode(int converID, int nodeID)
    {
        var conv = data.Assets.Conversations[0];
        currentConversationID = 0;
        foreach (var conversation in data.Assets.Conversations)
        {
            if (conversation.ID == converID)
            {
                conv = conversation;
                currentConversationID = conversation.ID;
                break;
            }
        }

        foreach (var speach in conv.DialogNodes)
        {
            if (speach.ID == nodeID)
            {
                return speach;
            }
        }
        return null;
    }
}
