/*
 * Assembles the inventory scene in code and wires each part to its inventory component through
 * Set, which returns the component it is given so that calls can chain. Sprites and character
 * records go onto a data object first. One alert window is shared by the InventoryManager and the
 * battle button. The manager receives two grid views and four templates from the helper methods
 * below. The split and item description canvases, the avatar and the battle bar entries are built
 * through uiPrefab. The alert is then moved last among the canvas children, so it draws over
 * everything added after it.
 */
using System.Collections.Generic;
using Outback.GUI;
using Outback.Inventory;
using Outback.TestGamePlay;
using UnityEngine;
using UnityEngine.UI;

namespace OutbackHost
{
    public static partial class Scenes
    {
        // The inventory: store and character cells (made by InventoryManager), item description and split panels
        // (prefabs it loads), sorting tabs, one avatar a saved character, the ways out, and the first battle bar.
        static void Inventory()
        {
            MainCamera();
            Events();

            string[] names = { "Bruce", "Sheila", "Xar" };
            // The list starts with "None" at index 0, then holds the small and full sprite of each
            // item in turn (Pistol_small 1, Pistol 2, up to Idol 12), then the three avatars at 13
            // to 15.
            var sprites = new List<Sprite> { Sprite("None") };
            foreach (var item in new[] { "Pistol", "Shotgun", "Zapper", "Vest", "Buckshot", "Idol" })
            {
                sprites.Add(Sprite(item + "_small"));
                sprites.Add(Sprite(item));
                // The last entry is always the full-size sprite just added, so that one, not the
                // small one, is registered under the item's path.
                Resources.Register("Inventory GUI/" + item, sprites[sprites.Count - 1]);
            }
            foreach (var n in names)
                sprites.Add(Sprite("GUI_Avatar_" + n));
            var data = Obj("InventoryData");
            Set(data.AddComponent<GetInventoryGraphics>(), "m_Sprites", sprites);
            // The records take their names from the same names array used for the avatars and the
            // profile descriptions, so all three stay matched; only the third is an alien.
            data.AddComponent<InventoryCharactersInfo>().Characters = new List<CharacterInfo>
            {
                new CharacterInfo { Name = names[0], Type = CharacterType.Human },
                new CharacterInfo { Name = names[1], Type = CharacterType.Human },
                new CharacterInfo { Name = names[2], Type = CharacterType.Alien },
            };

            var canvas = Canvas();
            var alert = UI("Alert", canvas).AddComponent<InventoryAllertWindow>();
            // The background covers the whole screen behind the 400 by 200 panel. Both start
            // hidden, and the OK button hides both again.
            var background = UI("Background", alert.transform, 0, 0, Screen.width, Screen.height);
            background.AddComponent<Image>();
            var panel = UI("Panel", alert.transform, 0, 0, 400, 200);
            panel.AddComponent<Image>();
            Set(alert, "m_Background", background);
            Set(alert, "m_AllertPanel", panel);
            Set(alert, "m_Text", Label("Text", panel.transform));
            Button("OK", panel.transform, () => { panel.SetActive(false); background.SetActive(false); }, 0, -60);
            background.SetActive(false);
            panel.SetActive(false);

            var manager = Obj("Inventory").AddComponent<InventoryManager>();
            // A 320 wide store with 80 cells fits four per row; the 160 wide character view fits
            // two.
            Set(manager, "m_MainItemView", grid(UI("Store", canvas, -400, 0, 320, 400), 80, 4));
            Set(manager, "m_CharacterItemView", grid(UI("Mate", canvas, 0, 0, 160, 160), 80, 2));
            Set(manager, "m_AllertWindow", alert);
            manager.MainCell = inventoryCell("MainCell");
            manager.CharCell = inventoryCell("CharCell");
            // The double item is twice the width of the single one, 160 against 80, matching the
            // double frame in inventoryCell.
            manager.SingleItem = draggableItem("SingleItem", 80);
            manager.DoubleItem = draggableItem("DoubleItem", 160);

            // Both overlay canvases are full screen and are centred by uiPrefab because a path is
            // given. Each is deactivated only after its children are wired.
            var split = uiPrefab("SplitCanvas", Screen.width, Screen.height, "InventoryPref/SplitCanvas");
            var splitCanvas = split.AddComponent<InventorySplitCanvas>();
            var splitPanel = UI("SplitPanel", split.transform, 0, 0, 200, 60);
            splitPanel.AddComponent<Image>();
            Set(splitCanvas, "m_SplitPanel", splitPanel.transform);
            Set(splitCanvas, "m_CountText", Label("Count", splitPanel.transform, "", 0, 0, 60));
            // The plus button sits 70 right of the count and gets m_Increment true; the minus
            // button sits 70 left and gets false. Both point at the same split canvas.
            foreach (var plus in new[] { true, false })
            {
                var step = UI(plus ? "Plus" : "Minus", splitPanel.transform, plus ? 70 : -70, 0, 50, 50);
                step.AddComponent<Image>();
                // The inner Set returns the split button, which then receives the second field.
                Set(Set(step.AddComponent<InventorySplitButton>(), "m_Increment", plus), "m_SplitCanvas", splitCanvas);
            }
            split.SetActive(false);

            var about = uiPrefab("ItemDescriptionCanvas", Screen.width, Screen.height, "InventoryPref/ItemDescriptionCanvas");
            var description = about.AddComponent<InventoryItemDescriptionCanvas>();
            var aboutPanel = UI("Panel", about.transform, 420, 0, 360, 400);
            aboutPanel.AddComponent<Image>();
            Set(description, "m_DescriptionPanel", aboutPanel.transform);
            // Each name fills the field "m_" + name + "Text", for example m_DamageText. Rows step
            // down 50 from 160, so Name sits at 160, Damage at 60 and Rate at -90.
            string[] texts = { "Name", "Description", "Damage", "Range", "Accuracy", "Rate" };
            var titles = new List<GameObject>();
            for (int i = 0; i < texts.Length; i++)
            {
                Set(description, "m_" + texts[i] + "Text", Label(texts[i], aboutPanel.transform, "", 60, 160 - 50 * i, 240));
                // Only the rows from Damage on (i of 2 and more) get a title label at x -120; Name
                // and Description have none.
                if (i > 1)
                {
                    var title = Label(texts[i] + "Title", aboutPanel.transform, texts[i] + ":", -120, 160 - 50 * i, 100).gameObject;
                    // The Damage, Range and Accuracy titles go into m_HideTitles, while the Rate
                    // title is made but kept out of that array.
                    if (texts[i] != "Rate")
                        titles.Add(title);
                }
            }
            Set(description, "m_HideTitles", titles.ToArray());
            Button("Discard", aboutPanel.transform, description.CollectGarbage, 0, -170);
            // The confirm panel opens at the same spot as the description panel, 420 right of
            // centre, with the item's image 30 above centre and its Yes button below.
            var confirm = UI("ConfirmPanel", about.transform, 420, 0, 300, 200);
            confirm.AddComponent<Image>();
            var confirmPanel = confirm.AddComponent<InventoryConfirmGarbagePanel>();
            Set(confirmPanel, "m_ItemImage", UI("Item", confirm.transform, 0, 30, 80, 80).AddComponent<Image>());
            Button("Yes", confirm.transform, confirmPanel.ConfirmDelete, 0, -60);
            confirm.SetActive(false);
            Set(description, "m_ConfirmPanel", confirm.transform);
            // The garbage target on the description panel points at the same confirm panel that
            // the description canvas holds.
            Set(UI("Garbage", aboutPanel.transform, 140, -170, 60, 40).AddComponent<InventoryGarbage>(), "m_ConfirmPanel", confirm.transform);
            about.SetActive(false);

            string[] tabs = { "Weapons", "Armour", "Ammo", "All" };
            // Tabs and types are paired by index, so both arrays must keep the same length and
            // order.
            ItemType[] types = { ItemType.weapon, ItemType.armor, ItemType.ammo, ItemType.quest };
            for (int i = 0; i < tabs.Length; i++)
            {
                // Tabs are 100 wide and 110 apart, so they sit at -550, -440, -330 and -220 with a
                // gap of 10 between them.
                var tab = Button(tabs[i], canvas, null, -550 + 110 * i, 300, 100);
                var sort = tab.gameObject.AddComponent<InventorySortingButton>();
                Set(sort, "m_SortType", types[i]);
                Set(sort, "m_Line", UI("Line", tab.transform, 0, -22, 100, 4).AddComponent<Image>());
                tab.onClick.AddListener(sort.Sort);
            }

            var avatars = UI("Avatars", canvas, 0, 240, 240, 80);
            // A 240 wide panel with 80 cells fits three avatars per row, one for each character.
            grid(avatars, 80, 3);
            var avatar = uiPrefab("Avatar", 80, 80);
            avatar.AddComponent<Button>();
            // The avatar template is a button whose CharacterSelectButton shows its picture
            // through the template's own image.
            Set(avatar.AddComponent<CharacterSelectButton>(), "m_Avatar", avatar.AddComponent<Image>());
            Set(Set(avatars.AddComponent<InventoryCharacterWindow>(), "m_CharacterAvatarPanel", avatars.transform), "m_CharacterSelectButton", avatar);
            var mate = UI("Profile", canvas, 0, -240, 400, 80).AddComponent<InventoryCharacterDescriptionCanvas>();
            Set(mate, "m_NameText", Label("Name", mate.transform, "", 0, 20));
            Set(mate, "m_DiscriptionText", Label("Description", mate.transform, "", 0, -20));
            // The descriptions are keyed by the same names array, in the same order as the
            // character records.
            Set(mate, "m_CharacterDescription", new[]
            {
                new CharacterDescription { Name = names[0], Description = "A drover, steady with a shotgun." },
                new CharacterDescription { Name = names[1], Description = "A ranger with a quick eye." },
                new CharacterDescription { Name = names[2], Description = "A three-fingered stranger from the sky." },
            });

            var toBattle = Button("ToBattle", canvas, null, 500, -300);
            toBattle.gameObject.AddComponent<Outline>();
            var battle = Set(toBattle.gameObject.AddComponent<ToBattleButton>(), "m_AllertWindow", alert);
            // Index 3 is the same one the main menu's Battle button passes to SetLevel.
            toBattle.onClick.AddListener(() => battle.LoadScene(3));
            var toMenu = Button("ToMenu", canvas, null, 300, -300);
            toMenu.gameObject.AddComponent<Outline>();
            var goTo = toMenu.gameObject.AddComponent<InventoryGoToButton>();
            toMenu.onClick.AddListener(() => goTo.LoadScene("MainMenu"));

            // The first battle bar: a character entry and an items panel a saved character.
            var bar = UI("BattleBar", canvas, -400, -320, 180, 60);
            // A 180 wide bar with 60 cells fits three characters per row.
            grid(bar, 60, 3);
            var entry = uiPrefab("BattleCharacter", 60, 60);
            var character = entry.AddComponent<InventoryBattleCharacter>();
            // Normal, Active and HpFill each cover the whole 60 square entry and go into the m_
            // field of the same name.
            foreach (var image in new[] { "Normal", "Active", "HpFill" })
                Set(character, "m_" + image, UI(image, entry.transform, 0, 0, 60, 60).AddComponent<Image>());
            // Clicking a character entry calls ActiveCharacter on its own
            // InventoryBattleCharacter.
            entry.AddComponent<Button>().onClick.AddListener(character.ActiveCharacter);
            var slot = uiPrefab("BattleItem", 60, 60);
            var battleItem = slot.AddComponent<InventoryBattleItem>();
            // The single graphics are one 60 slot wide and the double graphics are two, 120.
            Set(battleItem, "m_SingleGraphics", battleSlot("Single", slot.transform, 60));
            Set(battleItem, "m_DoubleGraphics", battleSlot("Double", slot.transform, 120));
            // The count label sits at the slot's lower right corner and is not stored in any
            // field.
            Label("Count", slot.transform, "", 20, -20, 30, 20);
            var itemsPanel = uiPrefab("ItemsPanel", 240, 60);
            grid(itemsPanel, 60, 4);
            // The items panel sits at -100, -320, level with the bar at -400, -320; at 240 wide it
            // fits four 60 cells.
            itemsPanel.transform.localPosition = new Vector3(-100, -320, 0);
            var battleBar = bar.AddComponent<InventoryBattleManager>();
            Set(battleBar, "m_BattleItem", slot);
            Set(battleBar, "m_Character", entry);
            Set(battleBar, "m_CharactersPanel", bar.transform);
            Set(battleBar, "m_ItemsPanel", itemsPanel.transform);

            // UI siblings draw in order, so moving the alert last keeps it above the tabs,
            // avatars, buttons and battle bar created after it.
            alert.transform.SetAsLastSibling();
        }

        /// <summary>
        /// Makes an object through Prefab with a RectTransform of the given size. Only when a
        /// resource path is given is it moved to the screen centre, for example to 640, 360 on a
        /// 1280 by 720 screen; otherwise it keeps its default position.
        /// </summary>
        static GameObject uiPrefab(string name, float w, float h, string path = null)
        {
            var go = Prefab(name, path);
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(w, h);
            if (path != null)
                go.transform.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            return go;
        }

        // A view whose children are laid out in rows.
        static Transform grid(GameObject go, float cell, int columns)
        {
            // Cells are squares of the given size, and the column count is stored as the
            // constraint count. The transform is returned so it can be passed straight to Set.
            var grid = go.AddComponent<GridLayoutGroup>();
            grid.cellSize = new Vector2(cell, cell);
            grid.constraintCount = columns;
            return go.transform;
        }

        // A cell with its single and double frames; the frames let a drop fall through to the cell.
        static GameObject inventoryCell(string name)
        {
            var go = uiPrefab(name, 80, 80);
            go.AddComponent<Image>();
            var cell = go.AddComponent<Cell>();
            var single = UI("Single", go.transform, 0, 0, 80, 80).AddComponent<Image>();
            // The double frame is 160 wide and centred at -40, so it shares the cell's right edge
            // at 40 and reaches 80 further left.
            var wide = UI("Double", go.transform, -40, 0, 160, 80).AddComponent<Image>();
            single.raycastTarget = wide.raycastTarget = false;
            Set(Set(cell, "m_Single", single), "m_Double", wide);
            return go;
        }

        // An item: its own image takes the pointer; the sprite (child 0) and the count do not.
        static GameObject draggableItem(string name, float w)
        {
            // The item is w wide and 80 high. Its sprite child is created first, so it is child 0
            // and is as large as the item.
            var go = uiPrefab(name, w, 80);
            go.AddComponent<Image>();
            go.AddComponent<DraggableInventoryItemObject>();
            UI("Sprite", go.transform, 0, 0, w, 80).AddComponent<Image>().raycastTarget = false;
            // The count's x is w / 2 - 15, which gives 25 for the single item and 65 for the
            // double one, so the 30 wide label ends at the item's right edge.
            Label("Count", go.transform, "", w / 2 - 15, -30, 30, 20).raycastTarget = false;
            return go;
        }

        // A battle bar slot's graphics, hidden until an item is set: active frame, normal frame, icon.
        static Transform battleSlot(string name, Transform parent, float w)
        {
            // The x is 30 - w / 2, which gives 0 for the single graphics and -30 for the double
            // ones. Both end at the slot's right edge at 30, and the double one reaches one slot
            // further left.
            var go = UI(name, parent, 30 - w / 2, 0, w, 60);
            foreach (var part in new[] { "Active", "Normal", "Icon" })
                UI(part, go.transform, 0, 0, w, 60).AddComponent<Image>();
            // Child 0 is the Active frame, so once the slot is shown only the normal frame and the
            // icon appear.
            go.transform.GetChild(0).gameObject.SetActive(false);
            go.SetActive(false);
            return go.transform;
        }
    }
}
