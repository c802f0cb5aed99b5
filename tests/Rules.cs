/*
 * In-process checks that call the game's static code directly: inventory merging, sorting and
 * levels, sword damage, XP on a kill, health bar colours, tile lookups and save round trips. Tests
 * that run the game point Application.persistentDataPath at a fresh folder and pass Program.Run
 * the same command lines Play sends. Stat levels a test raises are set back to zero before its
 * asserts or at its end.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;
using Object = UnityEngine.Object;

// These run in this process, on the game's static state, one at a time.
public class Rules
{
    [Fact]
    public void InventoryMergesSortsAndLevels()
    {
        // Inventory is static, so it is emptied first to make slot numbers start at 0.
        Inventory.ItemInventory.Clear();
        var sword = new ItemObj { category = ItemObj.Category.Weapon };
        var wood = new ItemObj { category = ItemObj.Category.Material };
        Inventory.PickupItem(new ItemSlot(sword, 1));
        // The 3 swords merge into the earlier sword slot, making 4, and the 5 Wood take slot 1, so
        // slot 2 is empty and reads null.
        Inventory.PickupItems(new List<ItemSlot> { new ItemSlot(wood, 5), new ItemSlot(sword, 3) });
        Assert.Equal(4, Inventory.GetSlot(0).amount);
        Assert.Null(Inventory.GetSlot(2));
        // Category sort puts the Material wood before the Weapon; Amount sort then puts the
        // sword's 4 before the wood's 5.
        Inventory.Sort(Inventory.InventorySortMode.Category);
        Assert.Same(wood, Inventory.GetSlot(0).item);
        Inventory.Sort(Inventory.InventorySortMode.Amount);
        Assert.Same(sword, Inventory.GetSlot(0).item);

        Inventory.GetStat(Inventory.AGILITY).Level = 2;
        Inventory.GetStat(Inventory.FORTUNE).Level = 3;
        // Agility 2 plus Fortune 3 gives an overall level of 5 here.
        Assert.Equal(5, Inventory.CurrentLevel);
        Inventory.Stats.ForEach(x => x.Level = 0);
    }

    [Fact]
    public void StrengthScalesTheSwordsDamage()
    {
        Application.persistentDataPath = Play.Folder();
        Inventory.GetStat(Inventory.STRENGTH).Level = 100;
        Program.Start();
        // Each command runs in order, as the process would read it from stdin; Hub ends in its
        // separator, so the joined script splits cleanly.
        foreach (string line in (Play.Hub + "move 1 0; " + Play.Light + "wait 0.3").Split("; ")) Program.Run(line);
        // Strength is set back before the assert so a failure does not leave level 100 for later
        // tests.
        Inventory.GetStat(Inventory.STRENGTH).Level = 0;
        Assert.Equal(31, Object.FindObjectOfType<SwordScript>().totalDamage);
    }

    [Fact]
    public void SecondHitOnADyingEntityGrantsNothing()
    {
        Application.persistentDataPath = Play.Folder();
        Program.Start();
        foreach (string line in Play.Hub.Split("; ")) Program.Run(line);
        var crate = Object.FindObjectOfType<DestructableEntity>();
        int xp = Inventory.XP;
        // Two 20-damage hits: the first kills the Crate and the second, on an entity already
        // dying, must add nothing, so XP rises by crate.XP once.
        crate.Damage(new DamageInfo { damage = 20 });
        crate.Damage(new DamageInfo { damage = 20 });
        Assert.Equal(xp + crate.XP, Inventory.XP);
    }

    [Fact]
    public void HealthBarColourFollowsTheDamage()
    {
        Scenes.Register();
        var bar = Object.Instantiate(EntityExtensions.EntityHealthBar).GetComponent<HealthBarScript>();
        // Looks up a colour by its entry name in the bar's cnames list.
        Color Named(string name) => bar.cnames.Find(x => x.name == name).color;
        bar.UpdateHP(5, 10);
        Assert.Equal(Named("Normal"), bar.sslImage.color);
        // With both burn and freeze set, Burn wins; freeze alone gives Freeze, and no damage info
        // gives Normal.
        bar.UpdateHP(5, 10, new DamageInfo { burn = true, freeze = true });
        Assert.Equal(Named("Burn"), bar.sslImage.color);
        bar.UpdateHP(5, 10, new DamageInfo { freeze = true });
        Assert.Equal(Named("Freeze"), bar.sslImage.color);
    }

    [Fact]
    public void TileLookUps()
    {
        Scenes.Register();
        Engine.Boot(typeof(Player).Assembly);
        var door = Resources.Load<InteractionTile>("InteractionTiles/Door");
        // The Door's first tile maps back to the Door itself, while a plain Tile gives null.
        Assert.Same(door, door.tiles[0].GetITile());
        Assert.Null(new Tile().GetITile());

        var heights = new List<GeneratedTiles> { new GeneratedTiles { place = 1 }, new GeneratedTiles { place = 1.005f }, new GeneratedTiles { place = 5 } };
        // 1.004 returns the entry at 1 even though 1.005 lies nearer, 4 returns the entry at 5,
        // and 200 returns none.
        Assert.Same(heights[0], heights.GetClosest(1.004f));
        Assert.Same(heights[2], heights.GetClosest(4));
        Assert.Null(heights.GetClosest(200));
    }

    [Fact]
    public void SavesAreReadBack()
    {
        Application.persistentDataPath = Play.Folder();
        SaveManager.Save("slot", new SaveSlot { lastVB = "Void", IsDead = true, lastPos = new Vector2(1, 2) });
        var slot = SaveManager.Load<SaveSlot>("slot");
        // world was never set yet reads back as Hub, and a key never saved reports false.
        Assert.True(SaveManager.HasKey("slot") && slot.IsDead && slot.lastVB == "Void" && slot.lastPos == new Vector2(1, 2) && slot.world == "Hub");
        Assert.False(SaveManager.HasKey("other"));
    }
}
