/*
 * Looks up text data and sprites in three steps: a "Temp/" folder under Resources, then an asset
 * bundle file under Application.dataPath, then an optional fallback Resources path. One bundle of
 * each kind is kept in a static field and unloaded, without destroying loaded objects, before the
 * next bundle is read, so only the most recently requested bundle of each kind stays open.
 * Inventory data goes through JsonBuilder: the item library comes from Resources, and the player's
 * inventory is read from a file with a Resources default and saved back to that file.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Outback.Core;
using Outback.Inventory;
using UnityEngine.SceneManagement;

public class DataLoader : MonoBehaviour
{
    /// <summary>
    /// Static so that ClearAllAssetsBundles and the next load can reach them; each holds at most
    /// the last bundle loaded of its kind.
    /// </summary>
    private static AssetBundle TwoDAssetsBundle;
    private static AssetBundle GameDataBundle;

    /// <summary>
    /// isDestroyObjects goes straight to AssetBundle.Unload: true also destroys objects already
    /// taken from the bundles, false leaves them alive.
    /// </summary>
    public static void ClearAllAssetsBundles(bool isDestroyObjects)
    {
        if (TwoDAssetsBundle)
            TwoDAssetsBundle.Unload(isDestroyObjects);
        if (GameDataBundle)
            GameDataBundle.Unload(isDestroyObjects);
    }

    public static TextAsset LoadDataFile(string name, string bundle, string resourcesPath = "")
    {
        if (string.IsNullOrEmpty(name))
            return null;
        // A copy under Resources/Temp wins over both the bundle and the fallback path.
        TextAsset data = Resources.Load<TextAsset>("Temp/" + name);

        if (data == null)
        {
            // Releases the previous bundle before reading the next; false keeps assets already
            // loaded from it alive.
            if (GameDataBundle)
                GameDataBundle.Unload(false);
            // bundle is a file name under Data/gamedata, so "items" is read from dataPath +
            // "/Data/gamedata/items".
            GameDataBundle = AssetBundle.LoadFromFile(Path.Combine(Application.dataPath + "/Data/gamedata/", bundle));
            if (GameDataBundle)
                data = (GameDataBundle.LoadAsset(name, typeof(TextAsset))) as TextAsset;
        }
        // Reached only when neither Temp nor the bundle had the asset; with an empty resourcesPath
        // the result is null.
        if (data == null && !string.IsNullOrEmpty(resourcesPath))
        {
            data = Resources.Load<TextAsset>(resourcesPath);
        }
        return data;
    }

    public static Sprite LoadSprite(string name, string bundleName, string resourcesPath = "")
    {
        // Same three-step lookup as LoadDataFile, with bundles read from Data/2d instead.
        Sprite _sprite = LoadSpriteFromResources("Temp/", name);
        if (!_sprite)
        {
            if (TwoDAssetsBundle)
                TwoDAssetsBundle.Unload(false);
            TwoDAssetsBundle = AssetBundle.LoadFromFile(Path.Combine(Application.dataPath + "/Data/2d/", bundleName));
            if (TwoDAssetsBundle)
                _sprite = LoadSprite(TwoDAssetsBundle, name);
        }
        if (_sprite == null && !string.IsNullOrEmpty(resourcesPath))
        {
            _sprite = Resources.Load<Sprite>(resourcesPath);
        }
        return _sprite;
    }

    private static Sprite LoadSprite(AssetBundle myLoadedAssetBundle, string name)
    {
        if (string.IsNullOrEmpty(name))
            return null;
        if (myLoadedAssetBundle == null)
        {
            Debug.Log("Failed to load AssetBundle!");
        }
        // The asset is requested by name and type, so an asset with that name but another type
        // gives null.
        var asset = myLoadedAssetBundle.LoadAsset(name, typeof(Sprite));
        if (!asset)
            return null;
        return asset as Sprite;
    }

    private static Sprite LoadSpriteFromResources(string filepath, string name)
    {
        return Resources.Load<Sprite>(filepath + name);
    }

    public static InventoryItemData LoadInventoryData(InventoryItemData inventoryData)
    {
        // If the InventoryItemLibrary resource is missing, the passed object comes back unchanged.
        return JsonBuilder.LoadDataFromResources<InventoryItemData>(inventoryData, "InventoryItemLibrary");
    }

    public static InventoryPlayerData LoadPlayerInventoryData
    (InventoryPlayerData inventoryPlayerData, string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
            return null;
        // LoadData hands back the passed object when the file is missing, so the Resources default
        // below is used only when the result is null, for example when null was passed and no file
        // exists.
        InventoryPlayerData data = JsonBuilder.LoadData<InventoryPlayerData>(inventoryPlayerData, filePath);
        if (data == null)
        {
            data = JsonBuilder.LoadDataFromResources<InventoryPlayerData>(inventoryPlayerData, "InventoryPlayerData");
        }
        return data;
    }

    public static void SavePlayerInventoryData(InventoryPlayerData inventoryPlayerData, string filePath)
    {
        // An empty filePath makes SaveData do nothing.
        JsonBuilder.SaveData<InventoryPlayerData>(inventoryPlayerData, filePath);
    }
}
