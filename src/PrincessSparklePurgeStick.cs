/*
 * Beam weapon driven by a state machine in Update. ACTIVATING waits DELAY_PURGE_START before
 * showing the rainbow. ACTIVE damages enemies inside its trigger and spends a charge each second
 * until attackDuration. DEACTIVATING waits DELAY_PURGE_STOP, then hides the rainbow and clears the
 * player's Rainbow flag. OnSpecialWeaponStateStart enters ACTIVATING, and OnSpecialWeaponStateEnd
 * tells every tile animator to finish and enters DEACTIVATING. Update replaces the base one, so
 * the base weaponDuration timer does not run here.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrincessSparklePurgeStick : SpecialWeapons
{
    public GameObject rainbowStart;
    public GameObject rainbowMiddle;
    public List<Animator> rainbowTiles;

    /// <summary>
    /// Adds up trigger-stay time and is zeroed after each hit. Every collider in contact adds to
    /// this one total, so only the collider whose callback passes damageRate is hit.
    /// </summary>
    float damageTimer;
    float activationTimer;
    /// <summary>
    /// Time.time of the last charge spent while ACTIVE.
    /// </summary>
    float elapsedTime;
    public float damageRate = 0.1f;
    const float DELAY_PURGE_START = 0.5f;
    const float DELAY_PURGE_STOP = 0.2f;
    WeaponState state;
    const string finished = "Finished";
    enum WeaponState
    {
        NONE,
        ACTIVATING,
        ACTIVE,
        DEACTIVATING
    }

    void Start () 
    {
        // attackDuration limits how long the ACTIVE phase lasts in Update.
        attackDuration = weaponDuration = 10f;
        skipAttackAnimation = true;
        buttonDepedant = true;
    }
	
	// Update is called once per frame
    protected override void Update()
    {
        switch (state)
        {
            case WeaponState.ACTIVATING:
                activationTimer += Time.deltaTime;
                if (activationTimer > DELAY_PURGE_START)
                {
                    rainbowStart.SetActive(true);
                    rainbowMiddle.SetActive(true);
                    state = WeaponState.ACTIVE;
                    activationTimer = 0;
                    // The one-second charge clock starts when the rainbow appears, not when the
                    // state starts.
                    elapsedTime = Time.time;
                }
                break;
                    
            case WeaponState.ACTIVE:
                timer += Time.deltaTime;
                // Charges drain at one per second for as long as the beam stays ACTIVE.
                if (Time.time - elapsedTime > 1f)
                {
                    DecreaseCharges(true);
                    elapsedTime = Time.time;
                }
                if (timer > attackDuration)
                    OnSpecialWeaponStateEnd();
                break;

            case WeaponState.DEACTIVATING:
                activationTimer += Time.deltaTime;

                if (activationTimer > DELAY_PURGE_STOP)
                {
                    rainbowStart.SetActive(false);
                    rainbowMiddle.SetActive(false);
                    currentPlayer.PlayerAnimator.SetBool("Rainbow", false);
                    activationTimer = 0;
                    state = WeaponState.NONE;
                }
                break;

        }

    }
    /// <summary>
    /// Disabling mid-use fires the finish triggers and hides the rainbow at once. The state is left
    /// as DEACTIVATING, so Update finishes the reset after the object is enabled again.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < rainbowTiles.Count; i++)
        {
            rainbowTiles[i].SetTrigger(finished);
        }
        isActive = false;
        rainbowStart.SetActive(false);
        rainbowMiddle.SetActive(false);
        // currentPlayer is null until InitWeapon has run.
        if(currentPlayer != null)
            currentPlayer.PlayerAnimator.SetBool("Rainbow", false);
        state = WeaponState.DEACTIVATING;
    }

    void OnTriggerStay2D(Collider2D other)
    {

        // Only the ACTIVE phase deals damage. The ramp-up and ramp-down do not.
        if (state == WeaponState.ACTIVE)
        {
            damageTimer += Time.deltaTime;
            if (other != null)
            {
                if (other.tag == "Enemy")
                {
                    if (damageTimer > damageRate)
                    {
                        IDamageable enemyDamageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
                        if (enemyDamageable != null)
                        {
                            enemyDamageable.OnHit(_ownerId, weaponDamage, DamageType.NORMAL);
                        }
                        damageTimer = 0f;
                    }
                }
            }

        }
    }

    public override void OnSpecialWeaponStateStart()
    {
        currentPlayer.PlayerAnimator.SetBool("Rainbow",true);
        state = WeaponState.ACTIVATING;
        isActive = true;
        DecreaseCharges();
        activationTimer = 0;
    }

    public override void OnSpecialWeaponStateEnd()
    {
        // When timer passes 10, the weapon is marked used whatever charges are left. ChargesCheck
        // also refills the charges if they reached 0.
        if (timer > 10)
        {
            isUsed = true;
        }
        ChargesCheck();
        isActive = false;
        for (int i = 0; i < rainbowTiles.Count; i++)
        {
            rainbowTiles[i].SetTrigger(finished);
        }
        state = WeaponState.DEACTIVATING;
        
    }
}
