// The engine's part of a Unity project, not game logic: the assets and prefabs the project holds, and the
// scenes Menu, Hub and House, built from the project's own components wired as the editor would.
using System.Collections.Generic;
using Cinemachine;
using Fusion;
using Pathfinding;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Built once in Register and shared by every later load of the scene builders, so each scene
    /// refers to the same assets and prefabs.
    /// </summary>
    static WorldObj hub, house, voidWorld;
    static ItemObj wood;
    static NPC oldMan;
    static NetworkObject player;
    static GameObject chatLine, itemSlot;
    static ItemPickupSlot pickup;

    /// <summary>
    /// Must run before any scene loads, since it fills Resources.assets, the prefabs and
    /// SceneManager.scenes, which the builders and the scripts' Resources.Load calls read.
    /// </summary>
    public static void Register()
    {
        // Only the hub has SavePosition set; House and Void do not.
        hub = World("Hub", true);
        house = World("House", false);
        voidWorld = World("Void", false);
        wood = new ItemObj { name = "Wood", description = "A plank of wood.", sprite = new Sprite { name = "Wood" } };
        oldMan = new NPC { name = "Old Man", Dialogue = new List<Convo> { new Convo { Dialogue = new Dialogue { Text = new[] { "Welcome to the hub.", "Mind the crates." } } } } };
        Resources.assets["InteractionTiles/Door"] = new InteractionTile { name = "Door", tiles = new List<Tile> { new Tile { name = "Door" } } };
        Resources.assets["Empty"] = new Sprite { name = "Empty" };
        // Built with no parent and stored under the key that EntityExtensions.EntityHealthBar
        // loads.
        Resources.assets["EntityHealthBar"] = HealthBar("EntityHealthBar", false, null);

        chatLine = Go("ChatLine");
        chatLine.AddComponent<TextMeshProUGUI>();
        // The chat line's group is at alpha 1 and ignores parent groups, so by Program.Shown its
        // lines count as shown even while the Chat panel's own group is at 0.
        Group(chatLine, 1).ignoreParentGroups = true;

        itemSlot = Go("Slot");
        // The frame Image has a sprite, so Program.Screen's listing of plain images leaves the
        // slot out; its Icon child has none.
        itemSlot.AddComponent<Image>().sprite = new Sprite { name = "Frame" };
        Go("Icon", itemSlot).AddComponent<Image>();
        Text("Amount", itemSlot);
        itemSlot.AddComponent<ItemSlotScript>();

        // The pickup notice starts hidden at alpha 0; Common hands it to ItemPickupManager as the
        // default slot.
        pickup = Go("Pickup").AddComponent<ItemPickupSlot>();
        pickup.group = Group(pickup.gameObject, 0);
        pickup.itemSprite = Go("Icon", pickup.gameObject).AddComponent<Image>();
        pickup.text = Text("PickupText", pickup.gameObject);

        var p = Go("Player");
        // This NetworkObject is the prefab that GameStarter spawns through Common's playerPrefab.
        player = p.AddComponent<NetworkObject>();
        p.AddComponent<Player>();
        p.AddComponent<PlayerMovement>();
        p.AddComponent<PlayerInteraction>();
        var hand = Go("Hand", p);
        hand.AddComponent<PlayerHand>();
        var sword = Go("Sword", hand);
        var s = sword.AddComponent<SwordScript>();
        s.damage = new DamageInfo { damage = 10 };
        s.spd = 1;
        // A mask with only bit 6 set, the layer that Entity puts every destructible entity on.
        s.ignore = 1 << 6;
        s.playerTransform = p.transform;
        sword.AddComponent<CinemachineImpulseSource>();
        // Clips are keyed by name, and each event pairs a function name with a time: Hit lasts 0.4
        // s, with HITPOINT at 0.1 s and STILLANIMSTART at 0.3 s.
        sword.AddComponent<Animator>().clips = new Dictionary<string, AnimationClip>
        {
            ["Hit"] = Clip(0.4f, ("HITPOINT", 0.1f), ("STILLANIMSTART", 0.3f)),
            ["BigHit"] = Clip(0.6f, ("HEAVYHITPOINT", 0.25f), ("STILLANIMSTART", 0.5f)),
        };

        // Each scene name maps to the method that builds it; Program loads Menu by this name.
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["Hub"] = Hub;
        SceneManager.scenes["House"] = House;
    }

    static void Menu()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var canvas = Go("Menu");
        // Only Main starts visible; Play and Settings start at alpha 0. MenuManager and MenuOpener
        // share this one list.
        var menus = new List<CanvasGroup> { Group(Go("Main", canvas), 1), Group(Go("Play", canvas), 0), Group(Go("Settings", canvas), 0) };
        canvas.AddComponent<MenuManager>().Menus = menus;
        canvas.AddComponent<MenuOpener>().Menus = menus;
        canvas.AddComponent<LoadingManager>();
        var fader = Go("Fader");
        fader.AddComponent<Fader>();
        // The Image has no sprite, so Screen lists it while its alpha is above zero.
        Go("Black", fader).AddComponent<Image>();
        var cant = Go("CantDoThat");
        cant.AddComponent<CantDoThat>();
        Group(cant, 0);
        Text("CantText", cant);
    }

    static void Hub()
    {
        // Players spawn at (0, -1) in the hub.
        Common(hub, new Vector2(0, -1));
        var grid = Go("AstarPath");
        // A single GridGraph, which Program.Screen reads as graphs[0].
        grid.AddComponent<AstarPath>().graphs = new NavGraph[] { new GridGraph() };
        grid.AddComponent<AstarGrid>();
        var tiles = Go("BaseTilemap");
        tiles.AddComponent<Tilemap>();
        tiles.AddComponent<BaseTilemap>();
        var environment = Go("Environment");
        environment.AddComponent<EnvironmentManager>();
        // The crate at (2, 0) syncs and drops 2 wood; the barrel at (40, 0) ignores sync and drops
        // 3.
        Entity("Crate", environment, new Vector2(2, 0), false, 2);
        Entity("Barrel", environment, new Vector2(40, 0), true, 3);
        var npc = Go("Old Man", null, new Vector2(0, 4)).AddComponent<NpcScript>();
        npc.Name = "Old Man";
        npc.npc = oldMan;
        // The hub's door leads to house, and House's door leads back to hub.
        Go("House door", null, new Vector2(-4, 0)).AddComponent<StructureWithInterior>().World = house;
        Go("Void portal", null, new Vector2(0, -6)).AddComponent<VoidPortalScript>().world = voidWorld;
    }

    static void House()
    {
        // Players spawn at the origin in the house.
        Common(house, Vector2.zero);
        Go("Door", null, new Vector2(0, -2)).AddComponent<StructureWithInterior>().World = hub;
    }

    // What every world scene holds: the start objects and the UI.
    static void Common(WorldObj world, Vector2 spawn)
    {
        // Both Hub and House call this first, so each world scene gets its own EventSystem,
        // GameStarter, GameManager, spawn point and UI.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        Go("SceneInformation").AddComponent<SceneInformation>().world = world;
        Go("GameStarter").AddComponent<GameStarter>().playerPrefab = player;
        var manager = Go("GameManager");
        manager.AddComponent<NetworkObject>();
        manager.AddComponent<GameManager>();
        Go("HubManager").AddComponent<HubManager>().spawnPoint = Go("SpawnPoint", null, spawn).transform;
        // The loading screen starts fully shown at alpha 1, unlike the other panels, which start
        // at 0.
        Group(Go("Loading"), 1).gameObject.AddComponent<WorldLoadingManager>();

        var ui = Go("Canvas");
        var chat = Go("Chat", ui);
        Group(chat, 0);
        var c = chat.AddComponent<Chat>();
        c.chat = chatLine;
        // rect is set so that the cast to RectTransform holds.
        c.chatRect = (RectTransform)Go("Messages", chat, rect: true).transform;
        c.inputField = Go("ChatInput", chat).AddComponent<TMP_InputField>();

        var inventory = Go("Inventory", ui);
        Group(inventory, 0);
        var i = inventory.AddComponent<InventoryScript>();
        i.itemSlot = itemSlot;
        i.slotParent = Go("Slots", inventory).transform;
        var info = Go("InfoPanel", inventory, rect: true);
        Group(info, 0);
        i.info = info.AddComponent<InfoPanelScript>();
        i.info.title = Text("InfoTitle", info);
        i.info.desc = Text("InfoDescription", info);

        Group(Go("Map", ui), 0).gameObject.AddComponent<MapManager>();
        var fps = Text("FPS", ui);
        // The FPS text starts disabled, so Screen leaves it out until something enables it.
        fps.enabled = false;
        fps.gameObject.AddComponent<FPSText>();

        var dialogue = Go("Dialogue", ui);
        Group(dialogue, 0);
        var d = dialogue.AddComponent<DialogueManager>();
        d.npcname = Text("Speaker", dialogue);
        d.content = Text("Line", dialogue);

        var prompt = Go("Prompt", ui);
        prompt.AddComponent<InteractionManager>().group = Group(prompt, 0);
        Text("PromptText", prompt);

        Go("Pickups", ui).AddComponent<ItemPickupManager>().defaultSlot = pickup;
        var death = Go("DeathOverlay", ui);
        Group(death, 0);
        // The only text in the scene given content at build time.
        death.AddComponent<DeathEffectManager>().text = Text("DeathText", death, "You died");
        // The player's bar hangs under the Canvas with isPlayer set, unlike the prefab made in
        // Register.
        HealthBar("PlayerHealthBar", true, ui);
        var xp = Go("XP", ui).AddComponent<XPDisplay>();
        xp.text = Text("XPText", xp.gameObject);
        xp.addText = Text("XPAdded", xp.gameObject);
    }

    static void Entity(string name, GameObject parent, Vector2 position, bool ignoreSync, int drops)
    {
        var g = Go(name, parent, position);
        // Layer 6 matches the sword's mask of 1 << 6.
        g.layer = 6;
        g.AddComponent<NetworkObject>();
        g.AddComponent<Collider2D>();
        g.AddComponent<EntityDisabler>();
        Go("Sprite", g).AddComponent<SpriteRenderer>();
        var e = g.AddComponent<DestructableEntity>();
        e.health = 20;
        e.IgnoreSync = ignoreSync;
        e.dropTable = new DropTable<ItemDrop>();
        // One entry with the default weight of 1 and min equal to max, so ItemDrop.GetItem's
        // Random.Range(drops, drops + 1) always gives exactly drops wood.
        e.dropTable.drops.Add(new DropTable<ItemDrop>.Drop { item = new ItemDrop { item = wood, min = drops, max = drops } });
    }

    static GameObject HealthBar(string name, bool isPlayer, GameObject parent)
    {
        // rect adds a RectTransform, which Program.Screen casts the health bar's transform to; the
        // bar sits 0.25 above its parent.
        var g = Go(name, parent, new Vector2(0, 0.25f), rect: true);
        var bar = g.AddComponent<HealthBarScript>();
        bar.isPlayer = isPlayer;
        bar.slider = Go("Health", g).AddComponent<Slider>();
        bar.smoothSlider = Go("Smooth", g).AddComponent<Slider>();
        bar.sslImage = Go("SmoothFill", bar.smoothSlider.gameObject).AddComponent<Image>();
        bar.cnames = new List<HealthBarScript.ColorName>
        {
            new HealthBarScript.ColorName { name = "Normal", color = new Color(1, 0.85f, 0.3f) },
            new HealthBarScript.ColorName { name = "Burn", color = new Color(1, 0.4f, 0) },
            new HealthBarScript.ColorName { name = "Freeze", color = new Color(0.4f, 0.8f, 1) },
        };
        return g;
    }

    static WorldObj World(string name, bool savePosition)
    {
        // The scene has the same name as the world, and the asset is stored under Worlds/ plus the
        // name, the path SaveSlot.GetWorld loads.
        var world = new WorldObj { name = name, Scene = name, SavePosition = savePosition };
        Resources.assets["Worlds/" + name] = world;
        return world;
    }

    static AnimationClip Clip(float length, params (string method, float time)[] events)
    {
        var clip = new AnimationClip { length = length, events = new AnimationEvent[events.Length] };
        // Events keep the order in which they are given.
        for (int i = 0; i < events.Length; i++) clip.events[i] = new AnimationEvent { functionName = events[i].method, time = events[i].time };
        return clip;
    }

    static GameObject Go(string name, GameObject parent = null, Vector2 position = default, bool rect = false)
    {
        var g = new GameObject(name);
        // The RectTransform is added before parenting and positioning, so those act on it.
        if (rect) g.AddComponent<RectTransform>();
        // A null parent leaves the object at the root; false keeps the local values, and the next
        // line then sets the local position.
        g.transform.SetParent(parent?.transform, false);
        g.transform.localPosition = position;
        return g;
    }

    static CanvasGroup Group(GameObject g, float alpha)
    {
        var group = g.AddComponent<CanvasGroup>();
        // Alpha 0 makes the object hidden at start by Program.Shown.
        group.alpha = alpha;
        return group;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text = "")
    {
        var t = Go(name, parent).AddComponent<TextMeshProUGUI>();
        // Texts default to empty, and Screen skips empty texts.
        t.text = text;
        return t;
    }
}
