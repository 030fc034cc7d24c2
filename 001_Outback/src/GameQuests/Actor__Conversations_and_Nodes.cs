/*
 * Plain serializable classes that mirror the shape of a quest JSON document: QuestData holds
 * Assets, whose arrays of actors, items, locations and conversations each carry an ID and a shared
 * Fields record. Conversations hold DialogNodes, and each node points onward through
 * OutgoingLinks. The dialog graph is walked by looking up ID pairs rather than by following object
 * references.
 */
using System;

namespace GameQuests
{
    [Serializable]
    public class Conversations
    {
        public int ID;
        public int ConversationID;
		public bool IsRoot;
    	public DialogNodes[] DialogNodes; 
        public Fields Fields;
    }

    [Serializable]
    public class DialogNodes
    {
        public int ID;
        public OutgoingLinks[] OutgoingLinks;
        public int ConversationID;
		public bool IsRoot;
		public bool IsGroup;
        public Fields Fields;
    }

    [Serializable]
    public class OutgoingLinks
    {
        /// <summary>
        /// Both ends are conversation and node ID pairs; QuestCanvas resolves only the destination
        /// pair, through its node lookup.
        /// </summary>
        public int OriginConvoID;
        public int DestinationConvoID;
        public int OriginDialogID;
        public int DestinationDialogID;       
    }

    [Serializable]
    public class Fields
    {
        public string Name;
        public string Title;
        /// <summary>
        /// QuestCanvas reads Description in two ways: as display seconds for a line, and as the
        /// prompt text for player choice nodes.
        /// </summary>
        public string Description;
        public int Act;
        public int Chapter;
        public string Mood;
        public int Actor;
        public int Conversant;
        public string MenuText;
        public string DialogueText;
    }

    [Serializable]
    public class QuestData
    {
        public string Title;
        public Assets Assets;
    }

    [Serializable]
    public class Assets
    {
        public Actors[] Actors;
        public Items[] Items;
        public Locations[] Locations;
        public Conversations[] Conversations;
    }

    [Serializable]
    public class Actors
    {
        public int ID;
        public Fields Fields;
    }

    
    [Serializable]
    public class Items
    {
        public int ID;
        public Fields Fields;
    }

    [Serializable]
    public class Locations
    {
        public int ID;
        public Fields Fields;
    }

    [Serializable]
    public class UserVariables
    {
    }
}
