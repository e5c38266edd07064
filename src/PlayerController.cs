/*
 * Drives the player. Taps on either screen half or the arrow keys start a dash coroutine toward a
 * point distanceMove away, which calls Attack on the first enemy its ray finds or on arrival.
 * CastAttack damages every enemy along the ray and schedules the return to idle. isUsingSkill
 * blocks new dashes while a dash, throw, defend or skill runs, and isAttacking blocks them until
 * an attack resolves. Most actions begin with StopAllCoroutines so a pending idle return cannot
 * overwrite the new animation.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : AbstractPlayerController {

	/// <summary>
	/// Set in Awake; the skill scripts reach the player through it.
	/// </summary>
	public static PlayerController Instance;
    /// <summary>
    /// True from the start of a dash until CastAttack lands a hit or AutoReturnToIdle runs;
    /// MoveRight and MoveLeft refuse to start while it is set.
    /// </summary>
    public bool isAttacking;

	public int maxHealth;
	public int currentHealth;

	public GameObject healthBar;

	public bool isDie = false;
	private float invisibleTime = 0;
	/// <summary>
	/// While false, Die returns at once. AutoDefend, BlinkOut and DisableCanGetHit clear it.
	/// </summary>
	public bool canGetHit;

	public Renderer sprite;

	/// <summary>
	/// The action lock. Dashes, Throw, AutoDefend and UseSkill set it, and their end steps clear
	/// it. While it is true no dash starts and no auto-defend is rolled.
	/// </summary>
	public bool isUsingSkill = false;

    public GameObject missAnimation;
    public GameObject autoDefAnimation;
    public GameObject scoreTxt;

    public GameObject throwItem;
    public Transform throwPosition;
    bool canClick;

    public bool checkCallSwitchDirection = false;

    public BoxCollider2D boxCollider;

    void Awake(){
    	base.Awake();
    	Instance = this;

    	sprite = gameObject.GetComponentInChildren<Renderer>();

    	// Maximum health comes from saved data, and the player starts at full health.
    	maxHealth = DataScript.Instance.GetCurrentHealth();
    	currentHealth = maxHealth;

        boxCollider = GetComponent<BoxCollider2D>();

        // Caches the inspector values so NormalAttack and FinishSuperState can restore them after
        // buffs or super state overwrite the live fields.
        normalMoveSpeed = moveSpeed;
        normalAtkLength = attackLength;
        normalDistanceMove = distanceMove;

        atkDamage = 1;

        moveName = "Move";

        // Remembers the normal attack-type count so FinishSuperState can restore maxTypeAttack.
        maxTypeAtkInNormalState = maxTypeAttack;
    }

    public float superMoveSpeed;
    public float superAtkLength;

    private float normalMoveSpeed;
    private float normalAtkLength;

    public float superDistanceMove;
    private float normalDistanceMove;

    public int atkDamage;
    public int superAtkDamage;

    string moveName;

    public float percentDefend;
    public bool canDefend;

    /// <summary>
    /// Idle-return delays after a miss and after a hit. Super state raises the miss delay to 0.7,
    /// and FinishSuperState sets it to 0.4 whatever the inspector held.
    /// </summary>
    public float DELAY_MISS = 0.4f;
    public float DELAY_HIT = 0.25f;

    public float delayToReturnIdle = 0.25f;
    public float duration = 1.2f, blinkTime = 0.1f;
    public float delayThrow = 0.15f;

    public bool isInvisible = false;
    public static float INVISIBLE_COOLDOWN = 1.5f;

    void Update()
    {
        if(Input.GetMouseButtonDown(0)){
            // Taps in the bottom fifth of the screen and taps while paused are ignored.
            // Screen.height / 5 is integer division: with a height of 1080, only taps above y =
            // 216 count. A tap exactly on the middle column moves neither way.
            if(Input.mousePosition.y > Screen.height/5 && GameStateManager.Instance().gameState != GameState.Paused){
                if(Input.mousePosition.x > Screen.width/2){
                    MoveRight();
                }

                if(Input.mousePosition.x < Screen.width/2){
                    MoveLeft();
                }
            }
        }

        if(Input.GetKeyDown(KeyCode.RightArrow)){
            MoveRight();
        }

        if(Input.GetKeyDown(KeyCode.LeftArrow)){
            MoveLeft();
        }

        if(Input.GetKeyDown(KeyCode.D)){
            AutoDefend();
        }

        detector.DrawRay(boxCollider.bounds.center, currentDirection == "right" ? Vector2.right : Vector2.left, attackLength);
    }

    public virtual void MoveRight()
    {
        if(isUsingSkill){
            return;
        }
        
        if(!isAttacking && !isDie)
        {   
            // Takes the action lock before the dash; CastAttack releases it.
            isUsingSkill = true;

            // Cancels any pending AutoReturnToIdle, BlinkOut or earlier Move on this component, so
            // none of them plays Idle or moves the player mid-dash.
            StopAllCoroutines();

            isAttacking = true;

            ChangeDirection("right");
            // Example: at x = 3 with distanceMove 2, the dash aims at x = 5.
            Vector2 target = new Vector2(transform.position.x + distanceMove, transform.position.y);


            if(!isInSuperState){
                animator.Play(moveName);
            }else{
                animator.Play("MoveSuper");
            }

            StartCoroutine("Move", target);
        }
    }

    public virtual void MoveLeft()
    {
        if(isUsingSkill){
            return;
        }

        if(!isAttacking & !isDie)
        {   
            isUsingSkill = true;

            StopAllCoroutines();


            if(!isInSuperState){
                animator.Play(moveName);
            }else{
                animator.Play("MoveSuper");
            }

            isAttacking = true;

            ChangeDirection("left");

            // Mirrors MoveRight; the target lies distanceMove to the left.
            Vector2 target = new Vector2(transform.position.x - distanceMove, transform.position.y);

            StartCoroutine("Move", target);
        }
    }

    /// <summary>
    /// Tutorial moves skip the lock, isAttacking and isDie checks, so they start whatever state the
    /// player is in.
    /// </summary>
    public void MoveRightInTutorial()
    {
        ChangeDirection("right");
        Vector2 target = new Vector2(transform.position.x + distanceMove, transform.position.y);
        // Always plays Move, while MoveLeftInTutorial picks MoveSuper in super state.
        animator.Play("Move");
        StartCoroutine("Move", target);
    }

    public void MoveLeftInTutorial()
    {
        ChangeDirection("left");

        Vector2 target = new Vector2(transform.position.x - distanceMove, transform.position.y);

        if(!isInSuperState){
            animator.Play("Move");
        }else{
            animator.Play("MoveSuper");
        }
        StartCoroutine("Move", target);
    }

    public virtual IEnumerator Move(Vector2 target){
        // Every dash uses the attack length of the current state: the super length, or the normal
        // length cached in Awake.
        attackLength = isInSuperState ? superAtkLength : normalAtkLength;
        // Kinematic during the dash so physics forces do not push the player off the MoveTowards
        // path; the last line restores it.
        rig2D.isKinematic = true;
        bool stopMove = false;

        bool hasAttacked = false;

        // MoveTowards lands exactly on the target, so the distance reaches 0 and the loop ends.
        while (Vector2.Distance(gameObject.transform.position, target) > 0 && !stopMove) //stop when we reach the target
        {
            transform.position = Vector3.MoveTowards(transform.position, target, moveSpeed * Time.deltaTime);
            hits = detector.DetectedCollision(boxCollider.bounds.center, currentDirection == "right" ? Vector2.right : Vector2.left, attackLength);
            // More than one hit is needed to count as contact. The first Enemy-tagged collider
            // triggers Attack once and moves the target deltaXMoveAfterAtk past the current
            // position. Example: contact at x = 4 facing left with deltaXMoveAfterAtk 0.5 gives a
            // new target of x = 3.5.
            if (hits.Length > 1 && !hasAttacked)
            {
                foreach (RaycastHit2D cast in hits)
                {
                    if (cast.collider.tag == "Enemy")
                    {
                        Attack();
                        hasAttacked = true;
                        float heso = currentDirection == "right" ? 1 : -1;
                        target = new Vector2(transform.position.x + deltaXMoveAfterAtk * heso, target.y);
                        break;
                    }
                }
            }
            yield return null;
        }

        // A dash that met no enemy still attacks once on arrival.
        if(!hasAttacked)
        {
            Attack();
        }
        rig2D.isKinematic = false;
    }

    /// <summary>
    /// Applies damage along the attack ray and picks the idle-return delay from the outcome. It
    /// then starts AutoReturnToIdle and, on every path, releases the action lock.
    /// </summary>
    public virtual void CastAttack(){
        bool atkHit = false;
        hits = detector.DetectedCollision(boxCollider.bounds.center, currentDirection == "right" ? Vector2.right : Vector2.left, attackLength);
        if(hits.Length > 1){
            foreach(RaycastHit2D cast in hits){
                if(cast.collider.tag == "Enemy"){

                    SoundManager.Instance.MakeRandomHitSound();

                    SpecialEffectsHelper.Instance.GenRandomEffect(cast.collider.gameObject);
                    // Every Enemy-tagged collider on the ray is damaged: superAtkDamage in super
                    // state, otherwise atkDamage, which is 1 unless BuffAttack raised it.
                    if(!isInSuperState){
                        cast.collider.gameObject.GetComponent<AbstractEnemyScript>().Die(atkDamage);
                    }else{
                        cast.collider.gameObject.GetComponent<AbstractEnemyScript>().Die(superAtkDamage);
                    }


                    if(!atkHit){
                        atkHit = true;
                        delayToReturnIdle = DELAY_HIT;
                    }
                }
            }

            // On a hit, isAttacking clears at once so the next dash can start before Idle plays.
            // On a miss it stays set until AutoReturnToIdle runs after the longer DELAY_MISS.
            if(atkHit){
                isAttacking = false;
                delayToReturnIdle = DELAY_HIT;
                FinishAttack();
            }else{
                SoundManager.Instance.MakeMissSound();
                missAnimation.SetActive(true);
                delayToReturnIdle = DELAY_MISS;
                FinishAttack();
            }
        }else{
            // One hit or none is treated as a miss.
            SoundManager.Instance.MakeMissSound();
            missAnimation.SetActive(true);
            delayToReturnIdle = DELAY_MISS;
            FinishAttack();
        }

        isUsingSkill = false;
    }

    /// <summary>
    /// Reads delayToReturnIdle when called, so that field must be set first.
    /// </summary>
    public void FinishAttack(){
        StartCoroutine("AutoReturnToIdle", delayToReturnIdle);
    }

    /// <summary>
    /// Started by string name so StopAutoReturnThread can cancel it. It does nothing if the player
    /// died during the wait; otherwise it also re-enables auto-defend.
    /// </summary>
    protected virtual IEnumerator AutoReturnToIdle(float time){
        yield return new WaitForSeconds(time);                  
        if(!isDie){
            isAttacking = false;
            if(!isInSuperState){
                animator.Play("Idle");
            }else{
                animator.Play("IdleSuper");
            }
            canDefend = true;
        }
        
    }

    public void AutoReturn(float time){
        StartCoroutine("AutoReturnToIdle", time);
    }

    /// <summary>
    /// StopCoroutine with a name stops only coroutines started with that same string, as
    /// FinishAttack and AutoReturn do. The delay then resets to DELAY_MISS for the next
    /// FinishAttack.
    /// </summary>
    public void StopAutoReturnThread(){
        StopCoroutine("AutoReturnToIdle");
        delayToReturnIdle = DELAY_MISS;
    }

    /// <summary>
    /// Takes the action lock for the throw animation; AutoReturnIdleAfterThrow releases it.
    /// </summary>
    public virtual void Throw(){
        StopAllCoroutines();

        isUsingSkill = true;
        isAttacking = false;
        Debug.Log("Throw");

        if(!isInSuperState){
            animator.Play("Throw");
        }else{
            animator.Play("ThrowSuper");
        }
    }

    /// <summary>
    /// Overwrites the live movement and attack fields with the super values and restarts the
    /// attack-type counter at 1.
    /// </summary>
    public void TransformToSuperState(){
        isInSuperState = true;
        moveSpeed = superMoveSpeed;
        attackLength = superAtkLength;
        distanceMove = superDistanceMove;
        currentTypeAttack = 1;
        maxTypeAttack = maxTypeAtkInSuperState;

        DELAY_MISS = 0.7f;
    }

    public void BuffAttack(){
        atkDamage = superAtkDamage;
        moveSpeed = superMoveSpeed;
        distanceMove = superDistanceMove;
        moveName = "FastMove";
        // percentDefend is compared with Random.value, which lies in 0..1, so adding 1.5 makes
        // every eligible hit auto-defended; for example, 0.2 becomes 1.7. Each call must pair with
        // NormalAttack, or the bonus stacks.
        percentDefend += 1.5f;
    }

    public void NormalAttack(){
        atkDamage = 1;
        moveSpeed = normalMoveSpeed;
        distanceMove = normalDistanceMove;
        moveName = "Move";
        percentDefend -= 1.5f;
    }

    public void FinishSuperState(){
        isInSuperState = false;
        moveSpeed = normalMoveSpeed;
        attackLength = normalAtkLength;
        distanceMove = normalDistanceMove;
        currentTypeAttack = 1;
        maxTypeAttack = maxTypeAtkInNormalState;

        DELAY_MISS = 0.4f;
    }

    public void ThrowItem(){

        // Consumes one item and refreshes its UI before spawning the thrown object.
        DataScript.Instance.UseItem();
        UI_Item.instance.UpdateItem();
        
        Instantiate(throwItem, throwPosition.position, throwPosition.rotation);
        StartCoroutine("AutoReturnIdleAfterThrow");
    }

    /// <summary>
    /// Releases the lock and cancels any pending idle return at once. It then plays the idle state
    /// after delayThrow unless the player has died.
    /// </summary>
    public IEnumerator AutoReturnIdleAfterThrow(){
        PlayerController.Instance.isUsingSkill = false;
        StopAutoReturnThread();
        yield return new WaitForSeconds(delayThrow);                  
        if(!isDie){
            if(!isInSuperState){
                animator.Play("Idle");
            }else{
                animator.Play("IdleSuper");
            }
        }
        
    }

    /// <summary>
    /// Called by the skill scripts as a skill starts. It takes the lock and stops this component's
    /// dash, idle-return and blink coroutines so none overrides the skill animation.
    /// </summary>
    public void UseSkill(){
        isUsingSkill = true;
        StopAllCoroutines();
        isAttacking = false;
    }

    /// <summary>
    /// Makes the player immune and toggles the sprite every blinkTime. i grows by blinkTime /
    /// duration, so there are about duration / blinkTime toggles (about 12 with 0.1 and 1.2),
    /// roughly duration seconds. The sprite is then forced visible, and immunity lasts 0.2 s
    /// longer.
    /// </summary>
    public IEnumerator BlinkOut(){
        
        canGetHit = false;
        invisibleTime = INVISIBLE_COOLDOWN;
        for (double i = 0; i < 1; i += blinkTime * (1/ duration))
        {
            sprite.enabled = !sprite.enabled;
            yield return new WaitForSeconds(blinkTime);
        }
        sprite.enabled = true;

        yield return new WaitForSeconds(0.2f);
        canGetHit = true;
    }

    /// <summary>
    /// Ends an auto-defend: it releases the lock, makes the player hittable and schedules idle with
    /// the current delayToReturnIdle.
    /// </summary>
    public void AutoReturnIdleAfterDef(){
        isUsingSkill = false;
        canGetHit = true;
        AutoReturn(delayToReturnIdle);
    }

    /// <summary>
    /// Cancels pending coroutines, then blocks further auto-defends until AutoReturnToIdle sets
    /// canDefend. The player is immune while the defend animation plays.
    /// </summary>
    public void AutoDefend(){
        StopAllCoroutines();

        canDefend = false;
        canGetHit = false;
        isUsingSkill = true;
        animator.Play("AutoDefend");

        scoreTxt.SetActive(false);
        autoDefAnimation.SetActive(true);
    }

    public override void Die(string directionOfAttack){

        if(!canGetHit){
            return;
        }

        if(isDie){
            return;
        }

        // The defend roll happens only outside super state, between actions and while canDefend is
        // set. With percentDefend 0.3, about 30% of such hits are defended.
        if(!isInSuperState && Random.value < percentDefend && !isUsingSkill && canDefend){
            AutoDefend();
            return;
        }

        float normalForceX = 220f;
        float normalForceY = 300f;

        // Each accepted hit removes exactly one health point.
        currentHealth --;
        

        UpdateHealthBar();


        SpecialEffectsHelper.Instance.GenRandomEffect(gameObject);

        if(currentHealth > 0){
            BlinkScript.instance.BlinkWhenGetHit();
        }else{
            // Death resets time scale, undoing any SkillHelper slowdown, and makes the body
            // non-kinematic so the knockback force below takes effect.
            Time.timeScale = 1;
            GetComponent<Rigidbody2D>().isKinematic = false;
            isDie = true;
            StopAllCoroutines();

            // Also stops the registered center skill's coroutines so its timed end steps do not
            // run after death.
            AbstractSkillCenter.instance.StopAllCoroutines();

            // The player turns toward directionOfAttack and is pushed the other way: "right"
            // applies (-220, 300), up and to the left.
            if(directionOfAttack == "right"){
                ChangeDirection("right");
                animator.Play("Dying");
                rig2D.AddForce(new Vector2(-normalForceX, normalForceY));
            }else{
                ChangeDirection("left");
                animator.Play("Dying");
                rig2D.AddForce(new Vector2(normalForceX, normalForceY));
            }

            GameController.Instance.StartCoroutine("GameOver");
        }
    }

    public void UpdateHealthBar(){
        // The float cast avoids integer division: 3 of 5 health gives an x-scale of 0.6 rather
        // than 0.
        float scaleRatio = (float)currentHealth / maxHealth;
		healthBar.transform.localScale = new Vector3(scaleRatio, 1, 1);
    }

	public void PreventIsUsingSkillTrueWhenIdle(){
		isUsingSkill = false;
	}

	public void IncreaseHealth(){
		// Capped at maxHealth; the bar is redrawn either way.
		if(currentHealth < maxHealth){
			currentHealth ++;
		}
		UpdateHealthBar();
	}

    public void SwitchDirection(){
        if(currentDirection == "right"){
            ChangeDirection("left");
        }else{
            ChangeDirection("right");
        }
    }

    public void ObitoTangHinh(){ 
        isInvisible = true;
        ChangeToInvisibleTag();
    }

    public void ObitoNormal(){
        isInvisible = false;
        ChangeToNormalTag();
    }

    public void ChangeToInvisibleTag(){
        // The tag must exist in the project's tag list, or Unity throws when it is assigned. While
        // it is set, anything matching the Player tag no longer finds this object.
        gameObject.tag = "Dissapear";
    }

    public void ChangeToNormalTag(){
        gameObject.tag = "Player";
    }

    public void DisableCanGetHit(){
        canGetHit = false;
    }

    public void EnableCanGetHit(){
        canGetHit = true;
    }
}
