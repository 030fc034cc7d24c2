using System.IO;
using System.Linq;
using Outback.Inventory;
using OutbackHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace OutbackTests
{
    public class InventoryTests
    {
        const string Pistols = "\"Canvas/Store/Cell 4/SingleItem(Clone)\"";

        static Scene open()
        {
            var scene = new Scene("Inventory");
            scene.Do("wait 0.1");
            return scene;
        }

        // The active items of a view's cells, "Name Count" each, empty cells blank, trailing ones dropped.
        static string cells(string view, int count = 20)
        {
            return string.Join(",", Enumerable.Range(0, count).Select(i =>
                Host.Find("Canvas/" + view + "/Cell " + i).GetComponentsInChildren<DraggableInventoryItemObject>()
                    .Select(d => d.Item.ItemName + " " + d.Count).FirstOrDefault())).TrimEnd(',');
        }

        static string text(string name)
        {
            return Scene.Get<Text>(name).text;
        }

        // The save file: the store, then each character's slots.
        static string saved(Scene scene)
        {
            var data = JsonUtility.FromJson<InventoryPlayerData>(File.ReadAllText(Path.Combine(scene.Data, "InventoryPlayerData.json")));
            return string.Join(" | ", new[] { data.Name.Zip(data.Count, (n, c) => n + " " + c) }
                .Concat(data.InventoryCharacters.Select(ch => ch.Name.Zip(ch.Count, (n, c) => n == "null" ? "" : n + " " + c)))
                .Select(l => string.Join(",", l).TrimEnd(',')));
        }

        // The default save lays out the store (two-cell items first, by name) and the first mate's items;
        // a save file in the data folder wins over the default.
        [Fact]
        public void LoadsTheDefaultThenTheSaveFile()
        {
            using var scene = open();
            Assert.Equal(",Shotgun 1,Buckshot 10,Idol 1,Pistol 3,Vest 2,Zapper 1", cells("Store"));
            Assert.Equal(",Shotgun 1,Buckshot 5,Vest 1", cells("Mate", 4));
            Assert.Equal(4, Host.Find("Canvas/Mate").transform.childCount);
            Assert.Equal("Cell 1", Scene.Get<Cell>("Canvas/Store/Cell 0").NextCell.name);
            Assert.False(Host.Find("Canvas/Mate/Cell 0/Single").activeSelf);
            File.WriteAllText(Path.Combine(scene.Data, "InventoryPlayerData.json"),
                "{\"Name\":[\"Idol\"],\"Count\":[1],\"InventoryCharacters\":[{\"CharacterName\":\"Xar\",\"Name\":[\"Zapper\",\"null\",\"null\",\"null\"],\"Count\":[1,0,0,0]}]}");
            scene.Do("load Inventory\nwait 0.1");
            Assert.Equal("Idol 1", cells("Store"));
            Assert.Equal("Zapper 1", cells("Mate", 4));
        }

        // A held drag of a stack of 3 pistols onto a mate leaves 1 on the mate and 2 in the store, saved
        // and there after a restart.
        [Fact]
        public void DragEquipsOneWeaponAndKeepsItAfterARestart()
        {
            using var scene = open();
            scene.Do("press Avatar(Clone)#1\ndrag " + Pistols + " \"Canvas/Mate/Cell 0\"");
            Assert.Equal("Pistol 1", cells("Mate", 4));
            Assert.Equal(",Shotgun 1,Buckshot 10,Idol 1,Pistol 2,Vest 2,Zapper 1", cells("Store"));
            Assert.Equal("Shotgun 1,Zapper 1,Vest 2,Buckshot 10,Idol 1,Pistol 2 | ,Shotgun 1,Buckshot 5,Vest 1 | Pistol 1 | ", saved(scene));
            scene.Do("load Inventory\nwait 0.1\npress Avatar(Clone)#1");
            Assert.Equal("Pistol 1", cells("Mate", 4));
            Assert.Equal("Pistol 2", cells("Store").Split(',')[4]);
        }

        // Weapons of the other hand are refused with the alert; a weapon already held goes back, other
        // items merge; a short press shows the description instead of dragging.
        [Fact]
        public void RefusesOtherHandsWeaponsAndMergesSameItems()
        {
            using var scene = open();
            scene.Do("drag \"Canvas/Store/Cell 6/SingleItem(Clone)\" \"Canvas/Mate/Cell 0\"");
            Assert.Equal("This weapon is only for three-fingered.", text("Canvas/Alert/Panel/Text"));
            Assert.Equal("Zapper 1", cells("Store").Split(',')[6]);
            scene.Do("press Canvas/Alert/Panel/OK\npress Avatar(Clone)#2\ndrag " + Pistols + " \"Canvas/Mate/Cell 0\"");
            Assert.Equal("This weapon is only for five-fingered.", text("Canvas/Alert/Panel/Text"));
            Assert.Equal("", cells("Mate", 4));
            scene.Do("press Avatar(Clone)#0\ndrag \"Canvas/Store/Cell 1/DoubleItem(Clone)\" \"Canvas/Mate/Cell 2\"");
            Assert.Equal(",Shotgun 1,Buckshot 5,Vest 1", cells("Mate", 4));
            Assert.Equal("Shotgun 1", cells("Store").Split(',')[1]);
            scene.Do("drag \"Canvas/Store/Cell 2/SingleItem(Clone)\" \"Canvas/Mate/Cell 3\"");
            Assert.Equal(",Shotgun 1,Buckshot 15,Vest 1", cells("Mate", 4));
            Assert.DoesNotContain("Buckshot", cells("Store"));
            Assert.False(Host.Find("ItemDescriptionCanvas(Clone)").activeSelf);
            scene.Do("hold \"Canvas/Store/Cell 3/SingleItem(Clone)\" 0.2");
            Assert.Equal("Pistol", text("ItemDescriptionCanvas(Clone)/Panel/Name"));
        }

        // A two-cell item takes the cell pair; a drop on no cell, or by touch on nothing, sends it back,
        // and the store keeps it (mend: a store item dropped on nothing rejoins the store list).
        [Fact]
        public void TwoCellItemsTakeThePairAndDropsElsewhereGoBack()
        {
            using var scene = open();
            scene.Do("press Avatar(Clone)#1\ndrag \"Canvas/Store/Cell 1/DoubleItem(Clone)\" \"Canvas/Mate/Cell 2\"");
            Assert.Equal(",,,Shotgun 1", cells("Mate", 4));
            Assert.Equal(new Vector3(640, 320, 0), Host.Find("Canvas/Mate/Cell 3/DoubleItem(Clone)").transform.position);
            scene.Do("drag \"Canvas/Mate/Cell 3/DoubleItem(Clone)\" Canvas/Weapons");
            Assert.Equal("", cells("Mate", 4));
            Assert.Equal(",Shotgun 1,Buckshot 10,Idol 1,Pistol 3,Vest 2,Zapper 1", cells("Store"));
            scene.Do("touch 280 440\nwait 0.5\ntouch 5 5\nuntouch\npress Weapons");
            Assert.Equal(",Shotgun 1,Pistol 3,Zapper 1", cells("Store"));
        }

        // Weapon stats as bands; discard asks first, a touch inside keeps the question and one outside closes it,
        // yes removes the item and saves; quest items are kept.
        [Fact]
        public void DescribesAndDiscards()
        {
            using var scene = open();
            scene.Do("press \"Canvas/Store/Cell 6/SingleItem(Clone)\"");
            Assert.Equal(new[] { "Zapper", "Medium", "High", "Medium", "Slow" },
                new[] { "Name", "Damage", "Range", "Accuracy", "Rate" }.Select(t => text("ItemDescriptionCanvas(Clone)/Panel/" + t)));
            scene.Do("press \"Canvas/Store/Cell 3/SingleItem(Clone)\"\npress Discard");
            Assert.False(Host.Find("ItemDescriptionCanvas(Clone)/Panel/Damage").activeSelf);
            Assert.False(Host.Find("ConfirmPanel").activeSelf);
            scene.Do("press \"Canvas/Store/Cell 5/SingleItem(Clone)\"\npress Discard");
            Assert.Equal("Vest", Scene.Get<Image>("ItemDescriptionCanvas(Clone)/ConfirmPanel/Item").sprite.name);
            scene.Do("touch 930 420\nuntouch");
            Assert.True(Host.Find("ConfirmPanel").activeSelf);
            scene.Do("touch 5 5\nuntouch");
            Assert.False(Host.Find("ConfirmPanel").activeSelf);
            scene.Do("send Garbage CollectGarbage \"Canvas/Store/Cell 5/SingleItem(Clone)\"\npress Yes");
            Assert.False(Host.Find("ItemDescriptionCanvas(Clone)").activeSelf);
            Assert.Equal(",Shotgun 1,Buckshot 10,Idol 1,Pistol 3,Zapper 1", cells("Store"));
            Assert.StartsWith("Pistol 3,Shotgun 1,Zapper 1,Buckshot 10,Idol 1 |", saved(scene));
        }

        // An equipped stack shows the split panel; +/- stay within 1..count, holding repeats faster; a touch
        // inside keeps the panel, one outside puts the difference in the store as a new stack, saved.
        [Fact]
        public void SplitsAStack()
        {
            using var scene = open();
            scene.Do("press Avatar(Clone)#1\ndrag \"Canvas/Store/Cell 2/SingleItem(Clone)\" \"Canvas/Mate/Cell 1\"");
            Assert.Equal("10", text("SplitCanvas(Clone)/SplitPanel/Count"));
            scene.Do("press SplitCanvas(Clone)/SplitPanel/Plus\nhold SplitCanvas(Clone)/SplitPanel/Minus 0.5");
            Assert.Equal("7", text("SplitCanvas(Clone)/SplitPanel/Count"));
            scene.Do("hold SplitCanvas(Clone)/SplitPanel/Minus 1.5");
            Assert.Equal("1", text("SplitCanvas(Clone)/SplitPanel/Count"));
            scene.Do("press SplitCanvas(Clone)/SplitPanel/Plus\npress SplitCanvas(Clone)/SplitPanel/Plus\ntouch 650 470\nuntouch");
            Assert.True(Host.Find("SplitCanvas(Clone)").activeSelf);
            scene.Do("touch 5 5\nuntouch");
            Assert.False(Host.Find("SplitCanvas(Clone)").activeSelf);
            Assert.Equal(",Buckshot 3", cells("Mate", 4));
            Assert.Equal("Buckshot 7", cells("Store").Split(',')[2]);
            Assert.Contains("| ,Buckshot 3 |", saved(scene));
        }

        // A tab shows only its type and hides its own line; the quest tab turns sorting off; an avatar a
        // saved character; choosing one shows its items and description.
        [Fact]
        public void SortsAndChoosesCharacters()
        {
            using var scene = open();
            scene.Do("press Ammo");
            Assert.Equal("Buckshot 10", cells("Store"));
            Assert.False(Host.Find("Canvas/Ammo/Line").activeSelf);
            Assert.True(Host.Find("Canvas/Weapons/Line").activeSelf);
            scene.Do("press All");
            Assert.Equal(",Shotgun 1,Buckshot 10,Idol 1,Pistol 3,Vest 2,Zapper 1", cells("Store"));
            Assert.Equal("GUI_Avatar_Xar", Scene.Get<Image>("Avatar(Clone)#2").sprite.name);
            scene.Do("press Avatar(Clone)#2");
            Assert.Equal("", cells("Mate", 4));
            Assert.Equal("Xar", text("Canvas/Profile/Name"));
            Assert.Equal("A three-fingered stranger from the sky.", text("Canvas/Profile/Description"));
        }

        // The battle button alerts until mates 0, 1 and 2 hold a weapon, then opens the battle level through
        // the loading scene after 1 s; the go-to button highlights and stays on an empty name.
        [Fact]
        public void BattleNeedsThreeArmedMates()
        {
            using var scene = open();
            scene.Do("press ToBattle\nwait 1.1");
            Assert.Equal("All your mates must be armed!", text("Canvas/Alert/Panel/Text"));
            scene.Do("press Canvas/Alert/Panel/OK\npress Avatar(Clone)#1\ndrag " + Pistols + " \"Canvas/Mate/Cell 0\"");
            scene.Do("press Avatar(Clone)#2\ndrag \"Canvas/Store/Cell 6/SingleItem(Clone)\" \"Canvas/Mate/Cell 0\"");
            scene.Do("send ToMenu LoadScene null\nframes 1");
            Assert.True(Scene.Get<Outline>("ToMenu").enabled);
            Assert.Contains("scene: Loading", scene.Do("press ToBattle\nwait 0.9\nframes 5"));
            Assert.Equal(3, Outback.Core.OutbackLevelsManager.CurrentLevel);
        }

        // A character entry and an items panel a saved character; the chosen one's panel only; slots keep
        // their places, a two-cell item hides the slot before it; Active toggles the frames; HP sets the fill.
        [Fact]
        public void BattleBarShowsEachMatesSlots()
        {
            using var scene = open();
            var panels = Object.FindObjectsOfType<InventoryBattleItem>().Select(i => i.transform.parent).Distinct().ToList();
            Assert.Single(panels);
            var slots = panels[0].GetComponentsInChildren<InventoryBattleItem>();
            Assert.Equal(4, slots.Length);
            Assert.False(slots[0].transform.Find("Single").gameObject.activeSelf);
            Assert.Equal("Shotgun_small", slots[1].transform.Find("Double/Icon").GetComponent<Image>().sprite.name);
            Assert.Equal("5", slots[2].GetComponentInChildren<Text>().text);
            scene.Do("press BattleCharacter(Clone)#1");
            Assert.False(panels[0].gameObject.activeSelf);
            Assert.All(Object.FindObjectsOfType<InventoryBattleItem>(), i => Assert.False(i.transform.Find("Single/Icon").GetComponent<Image>().enabled));
            scene.Do("press BattleCharacter(Clone)#0\nsend BattleItem(Clone)#2 Active");
            Assert.True(slots[2].transform.Find("Single/Active").gameObject.activeSelf);
            Assert.False(slots[2].transform.Find("Single/Normal").gameObject.activeSelf);
            scene.Do("send BattleCharacter(Clone)#0 set_HP 0.5");
            Assert.Equal(0.3125f, Host.Find("BattleCharacter(Clone)#0").transform.Find("HpFill").GetComponent<Image>().fillAmount);
        }
    }
}
