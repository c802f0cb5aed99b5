/*
 * Drives the player's sword. Pressing attack starts a charge timer, and releasing picks a light or
 * heavy swing, while holding past maxChargeLength fires a heavy swing on its own. Animation events
 * call the hit methods, which damage IDamageables in a circle in front of the hand, scaled by the
 * strength stat. Input and stat events are wired only where the network object has state
 * authority, and are unhooked when the player disables or the sword is destroyed.
 */
using UnityEngine;
using Cinemachine;
using UnityEngine.Serialization;
using DG.Tweening;
using UnityEngine.InputSystem;
using Fusion;

public class SwordScript : HandScript
{

    public DamageInfo damage;
    [Space]
    public float maxChargeLength = 1.6f;
    [Header("Values")]
    [Space]
    public float spd;
    public LayerMask ignore;
    [FormerlySerializedAs("playerT")][Header("References")]
    public Transform playerTransform;
    [Header("Info")]
    [DisplayWithoutEdit]
    public int strength; //based on player skill points
    [DisplayWithoutEdit]
    public float strengthMath;
    [DisplayWithoutEdit]
    public int totalDamage;
    float animtimer; //time since an attack
    float attacktimer; //attack animation counter
    bool charging;
    /// <summary>
    /// Set when a charge fires on its own, so the release that follows is swallowed instead of
    /// swinging again.
    /// </summary>
    bool interrupted = false;
    bool initialized = false;
    Player player;
    PlayerMovement mv;
    PlayerHand hand;
    Animator anim;
    CinemachineImpulseSource impulse;
    NetworkObject net;
    InputMaster input;
    private void Start()
    {
        // Searches from the parent upward; Init repeats this lookup if it runs before Start.
        net = transform.parent.GetComponentInParent<NetworkObject>();
    }
    void Awake()
    {
        // Init removes itself from the event, so the sword joins the player only once.
        if (Player.Initialized)
            Init(Player.Instance);
        else
            Player.OnInitialized += Init;
    }

    void Disable(Player p)
    {
        input.Attacks.Attack.started -= StartCharge;
        input.Attacks.Attack.canceled -= Attack;
        Player.BeforeDisable -= Disable;
        Inventory.UpdateStats -= UpdateStrength;
    }

    void UpdateStrength() => strength = Inventory.GetStat(Inventory.STRENGTH).Level;

    void OnDestroy()
    {
        // A sword destroyed apart from its player lets go of the player's input and events too.
        if (input != null) Disable(player);
    }

    void Init(Player _player)
    {
        Player.OnInitialized -= Init;

        if(net == null)
            net = transform.parent.GetComponentInParent<NetworkObject>();

        player = _player;
        mv = player.Movement;
        initialized = true;
        hand = GetComponentInParent<PlayerHand>();
        impulse = GetComponent<CinemachineImpulseSource>();
        anim = GetComponent<Animator>();
        // Copies without authority keep only the animation references and never subscribe to
        // input.
        if (!net.HasStateAuthority)
            return;

        Player.BeforeDisable += Disable;
        UpdateStrength();
        Inventory.UpdateStats += UpdateStrength;
        input = _player.PlayerInput;

        input.Attacks.Attack.started += StartCharge;
        input.Attacks.Attack.canceled += Attack;
    }
    void Update()
    {
        if (!net.HasStateAuthority) return;

        if (!initialized) return;

        anim.SetFloat("Dir", Mathf.MoveTowards(anim.GetFloat("Dir"), hand.dir.x < 0 ? -1 : 1, 20 * Time.deltaTime));
        anim.SetFloat("Spd", spd);

        animtimer += Time.deltaTime;
        attacktimer += Time.deltaTime;
        if (charging && attacktimer > maxChargeLength)
        {
            HeavyAttack();
            anim.ResetTrigger("Charge");
            charging = false;
            interrupted = true;
        }
        // Charge is held only after 0.1 s, so quick taps never show the charge pose.
        if (attacktimer > .1f && charging)
            anim.SetTrigger("Charge");
        else
            anim.ResetTrigger("Charge");
    }
    void OnDrawGizmosSelected()
    {
        if (!Application.isPlaying)
            return;
        Gizmos.color = Color.red;
        Gizmos.DrawRay(playerTransform.position, hand.dir * 2);
    }

    void StartCharge(InputAction.CallbackContext ctx)
    {
        attacktimer = 0;
        charging = true;
    }
    void Attack(InputAction.CallbackContext ctx)
    {
        if (interrupted)
        {
            interrupted = false;
            return;
        }
        anim.ResetTrigger("Charge");
        charging = false;
        // Releasing while frozen clears the charge but swings nothing.
        if (mv.frozen) return;

        AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
        // A hold under 0.5 s is a light swing, allowed only if the animator flags CanHit or 60% of
        // the current state's length has passed since the last swing; longer holds swing heavy.
        if (attacktimer < .5f)
        {
            if (anim.GetBool("CanHit") || animtimer > info.length * .6f)
            {
                LightAttack();
            }
        }
        else
        {
            HeavyAttack();
        }
    }

    /// <summary>
    /// called when the sword has stopped at it's "hitting point"
    /// </summary>
    public void HITPOINT()
    {
        if (!net.HasStateAuthority) return;
        // Checks a circle of radius 0.7, 0.8 units ahead of the player along the hand direction,
        // on the layers in the ignore mask.
        var cols = Physics2D.OverlapCircleAll(playerTransform.position + hand.DIR * .8f, .7f, ignore);
        if (cols.Length == 0) return;
        damage.dir = hand.DIR;
        foreach (Collider2D i in cols)
        {
            if (i.transform.TryGetComponent(out IDamageable dmg))
            {
                // For example, if OutSine returns 0.4, the multiplier is 1 + 0.4·2.1 = 1.84, so a
                // base of 10 rounds to 18.
                strengthMath = 1 + EaseMethods.OutSine(0.01f * strength) * 2.1f;
                totalDamage = Mathf.RoundToInt(damage.damage * strengthMath);
                // Each target gets a new DamageInfo built from the base settings with the scaled
                // amount, so the damage field itself keeps its base value.
                dmg.Damage(new DamageInfo(damage) { damage = totalDamage });
            }
        }
    }
    /// <summary>
    /// Same area and scaling as HITPOINT but with double damage, and it shakes the camera even when
    /// nothing is hit.
    /// </summary>
    public void HEAVYHITPOINT()
    {
        if (!net.HasStateAuthority) return;
        impulse.GenerateImpulse();
        var cols = Physics2D.OverlapCircleAll(playerTransform.position + hand.DIR * .8f, .7f, ignore);
        if (cols.Length == 0) return;
        damage.dir = hand.DIR;
        foreach (Collider2D i in cols)
        {
            if (i.transform.TryGetComponent(out IDamageable dmg))
            {
                strengthMath = 1 + EaseMethods.OutSine(0.01f * strength) * 2.1f;
                totalDamage = Mathf.RoundToInt(damage.damage * strengthMath * 2);
                dmg.Damage(new DamageInfo(damage) { damage = totalDamage });
            }
        }
    }
    /// <summary>
    /// called when the sword has stopped at it's smaller spin point
    /// </summary>
    public void STILLANIMSTART()
    {
        if (!initialized) return;
        anim.ResetTrigger("Charge");
        hand.StopRotating();
    }

    public void LightAttack()
    {
        anim.Play("Hit", 0, 0);
        hand.Rotate();
        animtimer = 0;
    }
    public void HeavyAttack()
    {
        // Pushes the player opposite to the aim direction as the heavy swing starts.
        mv.Knock(-hand.dir, .6f);
        anim.Play("BigHit", 0, 0);
        hand.Rotate();
        animtimer = 0;
    }
}
