/*
 * Gives an entity health that takes damage, shows a health bar once hurt, and at zero grants XP,
 * spawns a drop and removes itself. Health lives in a networked property while the object is
 * online and in a local one otherwise. Writes go to both, and each change refreshes the bar, which
 * is also where death is detected. A hit nudges the object along the hit direction and flashes it
 * red. A client without state authority asks for it and applies the damage only once it is
 * granted.
 */
using DG.Tweening;
using Fusion;
using UnityEngine;

public class DestructableEntity : Entity, IDamageable
{
    public float healthBarDistance = .25f;
    /// <summary>
    /// MAX HEALTH OF THIS OBJECT
    /// </summary>
    [Space]
    public int health = 5;
    [Networked(OnChanged = nameof(OnHealthChanged))][SerializeField]
    private int networkhp { get; set; }

    /// <summary>
    /// Reads the networked value while Online, else the local copy; the setter writes the local
    /// copy every time, so going offline keeps the latest value.
    /// </summary>
    public int hp
    {
        get
        {
            if (Online)
                return networkhp;

            return offlinehp;
        }
        set
        {
            if (Online)
                networkhp = value;
            offlinehp = value;

            UpdateHealthBar();
        }
    }

    public int offlinehp { get; set; }
    public int XP = 15;

    public DropTable<ItemDrop> dropTable;
    protected System.Action onDie;
    protected System.Action onDamage;
    protected System.Action fixedOnDamage;
    public bool IsDestructable = true;
    public bool IgnoreSync = false;

    protected HealthBarScript healthBar;

    /// <summary>
    /// True only with a valid network object on an entity that is destructable and not set to
    /// IgnoreSync.
    /// </summary>
    public bool Online 
    { 
        get 
        {
            if (net == null)
                return false;
            if (!net.IsValid)
                return false;

            return IsDestructable && !IgnoreSync;
        } 
    }
    protected virtual void Start()
    {
        net = GetComponent<NetworkObject>();
        if (!IsDestructable) return;
        // Without a valid network object, an IgnoreSync entity removes its NetworkObject and runs
        // locally; any other entity stops here without setting up its sprite or health.
        if (!net.IsValid)
        {
            if (IgnoreSync)
            {
                Destroy(net);
            }
            else
            {
                return;
            }
        }

        sr = GetComponentInChildren<SpriteRenderer>();
        if (replaceMaterial != null) sr.material = replaceMaterial;
        startPos = transform.position;

        // Starting at full health writes both copies, and UpdateHealthBar returns early because hp
        // equals health.
        hp = health;
    }
    /// <summary>
    /// A non-destructable entity removes only this component once spawned and keeps the rest of the
    /// object.
    /// </summary>
    public override void Spawned()
    {
        base.Spawned();
        if (!IsDestructable)
        {
            Destroy(this);
        }
    }

    protected virtual void OnValidate()
    {
        dropTable.Init();
    }
    protected virtual void Awake()
    {
        dropTable.Init();
    }
    public int GetHealth() => health;
    public Material replaceMaterial;
    Tween knock;
    bool dead;
    public virtual void Damage(DamageInfo dmg)
    {
        onDamage?.Invoke();
        // A hit while the knock or its return still moves the object keeps the position it stood
        // at, and a new hit during the 0.05 s knock does not restart it.
        if (!DOTween.IsTweening(transform))
            startPos = transform.position;
        if (!knock.IsActive())
        {
            knock = transform.DOMove(startPos + dmg.dir * .1f, .05f);
            knock.onComplete += () =>
            {
                transform.DOMove(startPos, .3f);
                fixedOnDamage?.Invoke();
            };
        }
        sr.color = Color.red;
        sr.DOColor(Color.white, .4f);
        if (Online && !net.HasStateAuthority)
        {
            net.RequestStateAuthority();
            // The damage waits until authority arrives, so it is applied by the holder of the
            // networked health.
            net.DOAfterHasStateHauthority(() =>
            {
                hp -= dmg.damage;
            });
        }
        else
        {
            hp -= dmg.damage;
        }
    }

    [UnityEngine.Scripting.Preserve]
    public static void OnHealthChanged(Changed<DestructableEntity> entity)
    {
        entity.Behaviour.UpdateHealthBar();
    }

    public void UpdateHealthBar()
    {
        // No bar exists until health first falls below max; it is created once and reused after
        // that.
        if (hp >= health) return;

        if (healthBar == null)
        {
            healthBar = Instantiate(EntityExtensions.EntityHealthBar, transform).GetComponentInChildren<HealthBarScript>();
        }
        healthBar.UpdateHP(hp, health);

        // Death is handled here, so it runs on every client whose health change reaches this
        // point, each granting XP and drops once; later hits on the dying object grant nothing.
        if (hp <= 0 && !dead)
        {
            dead = true;
            Inventory.XP += XP;
            ItemManager.SpawnItems(dropTable.GetItem().GetItem());
            onDie?.Invoke();
            // If the knock tween is still running, removal waits until it completes.
            if (knock.IsActive())
                knock.onComplete += Dissapear;
            else
                Dissapear();
        }
    }

    void Dissapear()
    {
        transform.DOKill();
        sr.DOKill();
        if (Online)
        {
            net.DOAfterHasStateHauthority(() =>
            {
                if (Runner == null)
                    Runner = GameStarter.Instance.runner;
                Runner.Despawn(net);
            });
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
