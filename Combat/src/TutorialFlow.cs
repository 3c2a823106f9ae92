/*
 * Drives the tutorial state machine by turning input and target events into Animator triggers,
 * subscribing in OnEnable and unsubscribing in OnDisable. The look and shoot steps advance only
 * after every look target has been seen or three hits have landed. Fired shots get a trigger
 * collider so targets can register hits.
 */
using UnityEngine;
using Ocean.Data;

public class TutorialFlow : SingletonBehaviour<TutorialFlow> {

    public TutorialLookTarget[] m_lookTargets;
    int m_hitCount = 0;

    static int MAX_HITS = 3; // This is the number of shots that need to be landed to advance in the tutorial.

    void OnEnable() {
        // A debug shortcut that jumps straight to the name entry state.
        DebugMenu.AddAction(this, "Complete tutorial", () => {
            GetComponent<Animator>().SetTrigger("EnterInputName");
        });
        Joystick.OnMove += OnMove;
        FireButton.OnAim += OnAim;
        FireButton.OnFire += OnFire;
        TutorialMoveTarget.OnEnter += OnEnter;
        TutorialLookTarget.OnVisible += OnVisible;
        TutorialShootTarget.OnHit += OnHit;
        CameraTurningButton.OnTurn += OnTurn;
    }

    void OnDisable() {
        Joystick.OnMove -= OnMove;
        FireButton.OnAim -= OnAim;
        FireButton.OnFire -= OnFire;
        TutorialMoveTarget.OnEnter -= OnEnter;
        TutorialLookTarget.OnVisible -= OnVisible;
        TutorialShootTarget.OnHit -= OnHit;
        CameraTurningButton.OnTurn -= OnTurn;
        DebugMenu.Remove(this);
    }

    void Start() {
        // Combat skills are hidden for the whole tutorial.
        SingletonBehaviour<CombatSkills>.Instance.gameObject.SetActive(false);
    }

    void OnMove() {
        GetComponent<Animator>().SetTrigger("ExitMove");
    }

    void OnEnter() {
        GetComponent<Animator>().SetTrigger("EnterMoveDone");
    }

    void OnTurn() {
        GetComponent<Animator>().SetTrigger("ExitLook");
    }

    void OnAim() {
        GetComponent<Animator>().SetTrigger("ExitShoot");
    }

    void OnVisible() {
        for(int i = 0; i < m_lookTargets.Length; ++i) {
            // Waits until every look target has been seen at least once.
            if(!m_lookTargets[i].HasBeenVisible) return;
        }
        GetComponent<Animator>().SetTrigger("EnterLookDone");
    }

    void OnHit() {
        m_hitCount++;
        // Equality makes the trigger fire once, on the third hit, and not again on later hits.
        if(m_hitCount == MAX_HITS) {
            GetComponent<Animator>().SetTrigger("EnterShootDone");
        }
    }

    void OnFire() {
        // The new shot is the live projectile with no body yet; a kinematic trigger body with
        // continuous detection lets tutorial targets register fast shots.
        Projectile proj = null;
        foreach(Projectile p in FindObjectsOfType<Projectile>()) {
            if(p.m_projectile != null && p.m_projectile.GetComponent<Rigidbody>() == null) { proj = p; break; }
        }
        // If no projectile without a body is found, nothing is added.
        if(proj == null) return;
        SphereCollider sc = proj.m_projectile.AddComponent<SphereCollider>();
        sc.isTrigger = true;
        sc.radius = 0.1f;
        Rigidbody rb = proj.m_projectile.AddComponent<Rigidbody>();
        rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        // Kinematic, so the body does not take over the projectile's motion.
        rb.isKinematic = true;
    }
}
