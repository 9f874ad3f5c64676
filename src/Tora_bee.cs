/*
 * Drives the runner: FixedUpdate steers it toward a target x position each physics step, while
 * Update turns touches into jumps on the right half of the screen and slides on the left. STAGE
 * records where the body is in a jump or slide, and collision handlers read it to decide landing,
 * stomping or death. Power-ups live in MY_SKILL: SetSkill adds one and builds its objects,
 * FixedUpdateSkill moves the body while flying, and EndSkill tears it down. Die freezes the run
 * and asks UI whether a revive item can be offered before the end-game popup appears.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Movement phases; each JUMUP/JUMDOWN pair is the rising and falling part of one jump. Landing on
/// a tile from a falling phase returns to RUN.
/// </summary>
public enum Stage{
	RUN,DOWN,JUMUP1,JUMDOWN1,JUMUP2,JUMDOWN2,JUMUP3,JUMDOWN3
}

public class Player : MonoBehaviour {
	
	
	/// <summary>
	/// Set in Awake; other scripts reach the player through it, and a later Awake replaces it.
	/// </summary>
	public static Player I = null;

	public static float v_multiple_jump_1 = 1f;
	public static float v_multiple_jump_2 = 1f;
	
	/// <summary>
	/// Base forward speed; overwritten from GamePlay.real_v each physics step.
	/// </summary>
	public float V = 1f;
	
	CircleCollider2D CIRCLECOLLIDER = null;
	BoxCollider2D BOXCOLLIDER = null;
	/// <summary>
	/// Nothing here changes this, so Awake and both collider methods take the box branch.
	/// </summary>
	bool is_box = true;
	/// <summary>
	/// Active power-ups, at most one entry per Skill value because SetSkill ignores duplicates.
	/// </summary>
	public BetterList<Skill> MY_SKILL = new BetterList<Skill>();
	public GameObject skill_collider_magnet = null;
	public GameObject skill_collider_magnet_skill = null;
	public GameObject skill_effect_fly = null;
	public GameObject skill_effect_shield = null;
	public Object skill_effect_shield_object;
	public Vector3 my_pos;
    public GameObject BODY;
	/// <summary>
	/// Catch-up correction, capped at 0.5 when speeding up and 0.3 when slowing down.
	/// </summary>
	float v_multiple = 0f;
	float real_v = 0f;
	Transform fly_target = null;
	
	/// <summary>
	/// Standing versus sliding shapes: sliding lowers the centre from -15 to -32.7 and shrinks the
	/// box from 50 by 50 to 20 by 20, or the circle radius from 26.48 to 10.
	/// </summary>
	private static Vector2 collider_pos_normal = new Vector2(0,(-15f));
	private static float collider_size_normal = 26.48f;
	private static Vector2 collider_pos_down = new Vector2(0,(-32.7f));
	private static float collider_size_down = 10f;
	private static Vector2 collider_size_normal_box = new Vector2(50,50);
	private static Vector2 collider_size_down_box = new Vector2(20,20);

	/// <summary>
	/// Horizontal distance in world units within which a hit from above stomps a monster, or a hit
	/// from below breaks a brick.
	/// </summary>
	public static float THRESHOLD_INSIDE = 0.24f;
	
	public Animator ANIM = null;
	public Stage STAGE;
	/// <summary>
	/// Set when a slide is asked for in mid-air; the next landing on a tile starts the slide.
	/// </summary>
	bool waiting_to_down = false;
	/// <summary>
	/// Position saved at death; FixedUpdate pins the body here while the game is over.
	/// </summary>
	Vector3 die_pos;



	void Awake(){
		I = this;
		V = 1f;
        
		// Explicit cast: the object's 2D collider must be of the chosen type or the cast throws.
		if (!is_box) {
			CIRCLECOLLIDER = (CircleCollider2D)collider2D;
		} else {
			BOXCOLLIDER = (BoxCollider2D)collider2D;
		}


        // The body must exist before anything calls ANIM.Play, since ANIM comes from it.
        LoadCharacter(StUserCharacters.CharacterId);


		
		ChangeColliderToNormal();
	}

    /// <summary>
    /// Loads the character prefab named by index from Resources under GamePlay/Characters, parents
    /// it 45 units below the player's origin, and takes its Animator for all later animation calls.
    /// </summary>
    public void LoadCharacter(int index)
    {
        BODY = Instantiate(Resources.Load("GamePlay/Characters/" + index)) as GameObject;
        BODY.transform.parent = transform;
        BODY.transform.localScale = Vector3.one;
        BODY.transform.localPosition = new Vector3(0f, -45f, 0f);

        ANIM = BODY.GetComponent<Animator>();
    }

    BetterList<GameObject> Magnet_list = new BetterList<GameObject>();
    /// <summary>
    /// LENGTH_PASS value at which FLY_DISTANCE and FLY_LAST end; SetSkill sets it to the current
    /// LENGTH_PASS plus the skill's parameter.
    /// </summary>
    float FLY_DISTANCE_TARGET = 200f;

    /// <summary>
    /// Vertical gap to the current flight waypoint, measured once per 25-step leg in FlyCheckIndex.
    /// </summary>
    float fly_DY;
    private void FixedUpdate(){
		// After death the body is held still at die_pos every step, so physics cannot move it.
		if (GamePlay.IS_END_GAME) {
			rigidbody2D.velocity = Vector2.zero;
			transform.position = die_pos;
			return;
		}
		
		V =  GamePlay.real_v;
		real_v = V;

        // Only the first and second jumps switch to their falling phase here, once vertical
        // velocity turns negative.
        if (STAGE == Stage.JUMUP1)
        {
            if (rigidbody2D.velocity.y < 0)
            {
                STAGE = Stage.JUMDOWN1;
                ANIM.Play("Reset");
                ANIM.Play("JumpDown");
            }
        }
        else if (STAGE == Stage.JUMUP2)
        {
            if (rigidbody2D.velocity.y < 0)
            {
                STAGE = Stage.JUMDOWN2;
                ANIM.Play("Reset");
                ANIM.Play("JumpDown");
            }
        }


		// Steer toward the target x: behind by more than 0.1 speeds up by the gap, ahead by more
		// than 0.3 slows down by the gap, and in between runs at V. Example: target at 5 and
		// player at 4 give a gap of 1, capped to 0.5, so this step uses V + 0.5.
		if(transform.position.x <  GamePlay.I.target.position.x - 0.1f){
			v_multiple = GamePlay.I.target.position.x - transform.position.x;
			if( v_multiple > 0.5f){
				v_multiple = 0.5f;
			}
			real_v += v_multiple;
		}else if(transform.position.x > GamePlay.I.target.position.x + 0.3f){
			v_multiple = transform.position.x - GamePlay.I.target.position.x;
			if(v_multiple > 0.3f){
				v_multiple = 0.3f;
			}
			real_v -= v_multiple;
		}		
		// Inside FixedUpdate, Time.deltaTime is the fixed step length, so this moves real_v units
		// per second.
		transform.Translate(real_v * Time.deltaTime,0f,0f);

		// Falling below y = -2 ends the run.
		if(transform.position.y < -2){
			Die();
			transform.position = new Vector3(transform.position.x,-3f,0);
		}
		
		// Power-up movement runs only while some skill is active.
		if(MY_SKILL.size > 0){
			FixedUpdateSkill();
		}
	}
	
	
	/// <summary>
	/// Each touch that begins this frame acts on its own, so two fingers landing together can fire
	/// two actions.
	/// </summary>
	void Update () {
		
		if(Input.touches.Length>0)
        {
			for(int i=0;i<Input.touches.Length;i++){
	            if(Input.touches[i].phase==TouchPhase.Began){
					if(Input.touches[i].position.x >  Screen.width/2){
						Jump();
					}else{
						Down();
					}
	            }else if(Input.touches[i].phase==TouchPhase.Ended){
					// A finger lifted while sliding ends the slide.
					if(STAGE == Stage.DOWN){
						EndDown();
					}
				}
			}

		}
	}

	/// <summary>
	/// Starts a slide from running; in any other stage the slide is queued in waiting_to_down for
	/// the next tile landing. CanJumpOrDown blocks it during FLY and FLY_DISTANCE.
	/// </summary>
	void Down(){
		if (GamePlay.IS_END_GAME) {
			return;
        }
        if(!CanJumpOrDown()){
			return;
		}
		if(STAGE == Stage.RUN){
			STAGE = Stage.DOWN;
            ANIM.Play("Reset");
            ANIM.Play("Slide");
			ChangeColliderToDown();
            SoundManager.playOneShot(SoundManager.Instance.r_landing);
        }else{
			waiting_to_down = true;
		}
	}

	/// <summary>
	/// Leaves a slide: back to running with the full-size collider, and any queued slide is
	/// dropped.
	/// </summary>
	void EndDown(){
		if (GamePlay.IS_END_GAME) {
			return;
		}
		if(waiting_to_down){
			waiting_to_down = false;
		}
		if(STAGE == Stage.DOWN){
			STAGE = Stage.RUN;
			ANIM.Play("Reset");
			ANIM.Play("Run");
			ChangeColliderToNormal();
		}
	}

	/// <summary>
	/// First jump from running or sliding, second jump from either phase of the first; in a
	/// second-jump phase a tap does nothing, so at most two jumps chain before landing.
	/// </summary>
	void Jump(){
		if (GamePlay.IS_END_GAME) {
			return;
		}
		if(!CanJumpOrDown()){
			return;
		}
		
		// Restores the standing collider first, so a jump out of a slide does not keep the small
		// one.
		ChangeColliderToNormal();

		if(STAGE == Stage.RUN || STAGE == Stage.DOWN){
			STAGE = Stage.JUMUP1;
			ANIM.Play("Reset");
			ANIM.Play("JumpUp");
			rigidbody2D.velocity = Vector2.zero;
			rigidbody2D.Sleep();
			// The first jump pushes with 150, while AddForceJump(1) gives the second jump 160.
			rigidbody2D.AddForce(new Vector2(0,150));
            SoundManager.playOneShot(SoundManager.Instance.r_jump);
		}else if(STAGE == Stage.JUMUP1 || STAGE == Stage.JUMDOWN1){
            SoundManager.playOneShot(SoundManager.Instance.r_second_jump_boy);
            STAGE = Stage.JUMUP2;
			AddForceJump(1f);
            ANIM.Play("Reset");
            ANIM.Play("JumpDouble");
        }
	}
	
	/// <summary>
	/// Replaces all motion with one vertical push of 160 × value; velocity is zeroed first so
	/// earlier motion does not add to it. Positive values play the rising animation, negative the
	/// falling one, zero neither. Example: 0.6 gives 96 upward, -0.4 gives 64 downward.
	/// </summary>
	void AddForceJump(float value){
		rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.angularVelocity = 0f;
        rigidbody2D.Sleep();
		rigidbody2D.AddForce(new Vector2(0,160 * value));
        if(value > 0)
        {
            ANIM.Play("Reset");
            ANIM.Play("JumpUp");
        }else if (value < 0)
        {
            ANIM.Play("Reset");
            ANIM.Play("JumpDown");
        }
    }
	
	void ChangeColliderToNormal(){
		if (!is_box) {
			CIRCLECOLLIDER.center = collider_pos_normal;
			CIRCLECOLLIDER.radius = collider_size_normal;
		} else {
			BOXCOLLIDER.center = collider_pos_normal;
			BOXCOLLIDER.size = collider_size_normal_box;
		}
	}
	
	void ChangeColliderToDown(){
		if (!is_box) {
			CIRCLECOLLIDER.center = collider_pos_down;
			CIRCLECOLLIDER.radius = collider_size_down;
		} else {
			BOXCOLLIDER.center = collider_pos_down;
			BOXCOLLIDER.size = collider_size_down_box;
		}
	}
	
	/// <summary>
	/// Routes each collision by tag. Any flight skill destroys what it hits, apart from tiles and
	/// unknown tags; the shield guards only against monsters and is spent on the first one.
	/// </summary>
	void OnCollisionEnter2D(Collision2D o){
		if (GamePlay.IS_END_GAME) {
			return;
		}
		switch(o.gameObject.tag){
		case "tile":
			// A landing counts only from a falling phase; the first jump lands into a run, the
			// second or third into a roll, and a slide queued in mid-air starts now.
			if(STAGE == Stage.JUMDOWN1 || STAGE == Stage.JUMDOWN2 || STAGE == Stage.JUMDOWN3){
				ANIM.Play("Reset");
				if(STAGE == Stage.JUMDOWN1){
					ANIM.Play("Run");
				}else if(STAGE == Stage.JUMDOWN2 || STAGE == Stage.JUMDOWN3){
						ANIM.Play("Roll");
				}
				STAGE = Stage.RUN;
				if(waiting_to_down){
					waiting_to_down = false;
					Down();
				}			
			}
			break;
		// Danger kills unless flying; the shield does not help here.
		case "danger":
			foreach(Skill s in MY_SKILL){
				if(s == Skill.FLY || s == Skill.FLY_DISTANCE || s == Skill.FLY_LAST){
					DestroyThing(o.gameObject);
					return;
				}
			}
			Die();
			break;
		case "monster":
			foreach(Skill s in MY_SKILL){
				if(s == Skill.FLY || s == Skill.FLY_DISTANCE || s == Skill.FLY_LAST){
					DestroyThing(o.gameObject);
					return;
				}
			}
			// The shield is checked after flight, so it is not used up while flying.
			foreach(Skill s in MY_SKILL){
				if(s == Skill.SHIELD){
					EndSkill(Skill.SHIELD);
					DestroyThing(o.gameObject);
					return;
				}
			}
			HitAMonster(o);
			break;
		case "brick":
			foreach(Skill s in MY_SKILL){
				if(s == Skill.FLY || s == Skill.FLY_DISTANCE || s == Skill.FLY_LAST){
					DestroyThing(o.gameObject);
					return;
				}
			}
			HitABrick(o);
			break;
		case "thing":
			foreach(Skill s in MY_SKILL){
				if(s == Skill.FLY || s == Skill.FLY_DISTANCE || s == Skill.FLY_LAST){
					DestroyThing(o.gameObject);
					return;
				}									
			}
			
			// Standing on a thing counts as landing: the stage returns to RUN and the run
			// animation plays.
			if(transform.position.y > o.gameObject.transform.position.y){
				STAGE = Stage.RUN;
				ANIM.Play("Reset");
				ANIM.Play("Run");
			}
			break;
		default:
			Debug.Log("un support case: " + o.gameObject.tag);
			break;
		}
	}		
	
	public void DestroyThing(GameObject g){
		Destroy(g);
	}
	
	/// <summary>
	/// Leaving a collider has no effect for known tags; unknown tags are only logged.
	/// </summary>
	void OnCollisionExit2D(Collision2D o){
		switch(o.gameObject.tag){
		case "tile":
			break;
		case "thing":
			break;
		case "monster":
		case "brick":
			break;
		default:
			Debug.Log("OnCollisionExit2D: un support case: tag = " + o.gameObject.tag );
			break;
		}
	}
	
	/// <summary>
	/// While flying or holding a magnet, a coin only gets the player as its target and is left in
	/// place; otherwise it is collected and destroyed at once.
	/// </summary>
	void OnTriggerEnter2D(Collider2D o){
		switch(o.gameObject.tag){
		case "coin":
			foreach(Skill s in MY_SKILL){
				if(s == Skill.FLY || s == Skill.FLY_DISTANCE || s == Skill.MAGNET || s == Skill.FLY_LAST){
					MagnetHitCoin(o.gameObject);
					return;
				}
			}
			GetCoin(o.GetComponent<Coin>());
			Destroy(o.gameObject);
			break;
		default:
			Debug.Log("un support case");
			break;
		}
	}

	/// <summary>
	/// Ends the run once; later calls stop at the guard. If no end-game item was offered yet and
	/// UI.SetEndGame finds a revive item, the popup waits for that item's button; otherwise it
	/// shows now.
	/// </summary>
	public void Die () {
		if (GamePlay.IS_END_GAME) {
			return;
		}
        
		die_pos = transform.position;
		ANIM.Play("Idle");
		GamePlay.IS_PAUSE_GAME = true;
		Debug.Log("YOU DIEEEEEEEEEEEEEEEEEEEEE");

		GamePlay.IS_END_GAME = true;

		// SetEndGame runs only while IS_USED_ITEM_ENDGAME is false; setting it below means a
		// second death shows the popup directly.
		if (GamePlay.IS_USED_ITEM_ENDGAME || !UI.I.SetEndGame()) {
			PopupEndGame.EndGame (GamePlay.LENGTH_PASS, GamePlay.COIN_BONUS);
		} else {
			GamePlay.IS_USED_ITEM_ENDGAME = true;
		}
	}

	public void ShowEndGame(){
		PopupEndGame.EndGame(GamePlay.LENGTH_PASS,GamePlay.COIN_BONUS);
	}

	/// <summary>
	/// Waits 3.5 seconds, removes offered item buttons and shows the popup if the game is still
	/// over.
	/// </summary>
	IEnumerator SetEndgameWhenHasItem(){
		yield return new WaitForSeconds(3.5f);
		UI.I.Reset();
		if(GamePlay.IS_END_GAME){
			PopupEndGame.EndGame(GamePlay.LENGTH_PASS,GamePlay.COIN_BONUS);
		}
	}

	/// <summary>
	/// Decides stomp or death: threshold is the monster's box height / 140, so a 70-unit box gives
	/// 0.5. Above centre + threshold and within THRESHOLD_INSIDE horizontally, the player bounces
	/// with 96 force and the monster is destroyed; above but off to the side, death only when less
	/// than 0.48 above; not above that height, death. The monster needs a BoxCollider2D for the
	/// cast.
	/// </summary>
	void HitAMonster(Collision2D o){
		float threshold = ((BoxCollider2D)o.gameObject.collider2D).size.y / 140;

		if(transform.position.y > o.gameObject.transform.position.y + threshold){
			if(Mathf.Abs(transform.position.x - o.gameObject.transform.position.x) < THRESHOLD_INSIDE ){
				AddForceJump(0.6f);
                SoundManager.playOneShot(SoundManager.Instance.r_jump);
                Destroy(o.gameObject);
			}else if(Mathf.Abs(transform.position.y - o.gameObject.transform.position.y) < THRESHOLD_INSIDE * 2){
				Die();
			}
		}else{
				Die();		
		}
	}
	
	/// <summary>
	/// Brick hits: threshold is box height / 160, so an 80-unit box gives 0.5 and a horizontal
	/// window of 0.565. Landing on top within that window bounces by the brick's RATIO_FORCE (0.7
	/// without a Brick component), sets the first-jump stage so one more jump is allowed, gives a
	/// boost of 15 when the ratio exceeds 0.7, and breaks the brick.
	/// </summary>
	void HitABrick(Collision2D o){
		float threshold = ((BoxCollider2D)o.gameObject.collider2D).size.y/ 160;
		float ratio = 0.7f;
		
		Brick b = o.gameObject.GetComponent<Brick>();
		if(b != null){
			ratio =  b.RATIO_FORCE;
		}
		if(transform.position.y > o.gameObject.transform.position.y + threshold){
			if(Mathf.Abs(transform.position.x - o.gameObject.transform.position.x) < threshold * 1.13f){
				STAGE = Stage.JUMUP1;
				SoundManager.playOneShot(SoundManager.Instance.r_jump);
                if (ratio > 0.7f)
                {
                    GamePlay.I.SetBoost(15);
                }
				AddForceJump(ratio);
				Destroy(o.gameObject);
			}
		}else if(transform.position.y < o.gameObject.transform.position.y){
			// Hitting from below near the brick's centre pushes the player down and breaks it; a
			// running player is left alone.
			if( Mathf.Abs(transform.position.x - o.gameObject.transform.position.x) < THRESHOLD_INSIDE ){
				if(STAGE == Stage.RUN){
					return;
				}
				AddForceJump(-0.4f);
				Destroy(o.gameObject);
			}	
		}
	}

	/// <summary>
	/// Ends the given skill after time seconds; used by the timed skills.
	/// </summary>
	IEnumerator call_end_skill(float time,Skill skill){
		yield return new WaitForSeconds(time);
		EndSkill(skill);
	}
	
	/// <summary>
	/// Adds a power-up and prepares its objects; a skill already active is ignored, so picking it
	/// up again does not extend it. MAGNET ends after 5 seconds and FLY after param seconds;
	/// FLY_DISTANCE and FLY_LAST end by distance. Example: LENGTH_PASS at 1200 and param 400 end
	/// the flight at 1600.
	/// </summary>
	public void SetSkill(Skill skill,float param = 0){
		
		bool has_skill = false;
		foreach(Skill s in MY_SKILL){
			if(s == skill){
				has_skill = true;
			}
		}
		if(!has_skill){
			MY_SKILL.Add(skill);
		}else{
			return;
		}
		switch(skill){
		case Skill.MAGNET:
			Magnet_list.Clear();
			// counting_end holds only the latest timer coroutine; starting another replaces the
			// reference.
			counting_end = call_end_skill(5f,Skill.MAGNET);
			StartCoroutine(counting_end);
			skill_collider_magnet_skill = SkillManager.I.AddMagnetto(this.gameObject);
			break;
		case Skill.FLY:
			rigidbody2D.velocity = Vector2.zero;
			STAGE = Stage.JUMUP1;
			// Flight also spawns the magnet object, kept in skill_collider_magnet, which EndSkill
			// destroys.
			skill_collider_magnet = SkillManager.I.AddMagnetto(this.gameObject);
			counting_end = call_end_skill(param,Skill.FLY);
            StartCoroutine(counting_end);
			target_fly_index = 0;
			// Gravity is off during flight. The height is driven by FixedUpdateSkill and restored
			// to 1 in EndSkill.
			rigidbody2D.gravityScale = 0;
			FlyCheckIndex();
			ANIM.Play("JumpUp");
			break;
		case Skill.FLY_DISTANCE:
            FLY_DISTANCE_TARGET = param + GamePlay.LENGTH_PASS;
            rigidbody2D.velocity = Vector2.zero;
			STAGE = Stage.JUMUP1;
			skill_collider_magnet = SkillManager.I.AddMagnetto(this.gameObject);
			target_fly_index = 0;
			rigidbody2D.gravityScale = 0;
			FlyCheckIndex();
			ANIM.Play("JumpUp");
			break;
		case Skill.FLY_LAST:
            rigidbody2D.velocity = Vector2.zero;
			STAGE = Stage.JUMUP1;
			skill_collider_magnet = SkillManager.I.AddMagnetto(this.gameObject);
			target_fly_index = 0;
			rigidbody2D.gravityScale = 0;
			FlyCheckIndex();
			FLY_DISTANCE_TARGET = param + GamePlay.LENGTH_PASS;
			ANIM.Play("JumpUp");
			break;
		case Skill.SHIELD:
			skill_effect_shield = AddEffect( skill_effect_shield_object);
			// The shield effect sits at the normal collider's centre height, at z -1, scaled 1.6,
			// and HUD avatar 2 is shown with it.
			skill_effect_shield.transform.localPosition = new Vector3(-7,collider_pos_normal.y,-1f);
			skill_effect_shield.transform.localScale = new Vector3(1.6f,1.6f,1f);
			UI.I.ITEM_AVATAR[2].gameObject.SetActive(true);

			break;
		}
		
		
	}
	
	/// <summary>
	/// Tears down a skill and removes it from MY_SKILL; for a skill not in the list nothing in the
	/// switch runs, so Revive_without_skill can call it for each skill. Any ending flight restores
	/// gravity and bounces with 112 force; FLY_LAST then kills the player.
	/// </summary>
	public void EndSkill(Skill skill){
		
		foreach(Skill s in MY_SKILL){
			if(s == skill){
				switch(s){
				case Skill.FLY:
				case Skill.FLY_DISTANCE:
						rigidbody2D.gravityScale = 1f;
						AddForceJump(0.7f);
						if(skill_collider_magnet != null){
							Destroy(skill_collider_magnet);
						}
						if(skill_effect_fly != null){
							Destroy(skill_effect_fly);
						}					
					break;
				case Skill.FLY_LAST:
						rigidbody2D.gravityScale = 1f;
						AddForceJump(0.7f); 
						if(skill_collider_magnet != null){
							Destroy(skill_collider_magnet);
						}
						if(skill_effect_fly != null){
							Destroy(skill_effect_fly);
						}	
						Die();
						break;
				case Skill.MAGNET:
						if(skill_collider_magnet_skill != null){
							Destroy(skill_collider_magnet_skill);
						}
					break;
				case Skill.SHIELD:
                        UI.I.ITEM_AVATAR[2].gameObject.SetActive(false);
					if(skill_effect_shield != null){
						Destroy(skill_effect_shield);
					}
					break;
				}
			}
		}
		MY_SKILL.Remove(skill);
	}
	
	/// <summary>
	/// Step within the current 25-step flight leg; starts at 20 but FlyCheckIndex resets it to 0
	/// when a flight begins.
	/// </summary>
	int fly_F_Y_count = 20;
	/// <summary>
	/// Flight moves the body vertically each physics step by fly_DY weighted by GamePlay.GAUSS25 at
	/// the step's index, and after 25 steps takes the next waypoint. Distance-based flights end
	/// here once LENGTH_PASS reaches FLY_DISTANCE_TARGET.
	/// </summary>
	void FixedUpdateSkill(){
		for(int i = 0; i < MY_SKILL.size;i++){
			switch(MY_SKILL[i]){
			case Skill.FLY_DISTANCE:
			case Skill.FLY_LAST:
					if(GamePlay.LENGTH_PASS >= FLY_DISTANCE_TARGET){
						// Returns right away, since EndSkill removes this entry and the loop index
						// would no longer match the list.
						EndSkill(MY_SKILL[i]);
						return;
					}
					transform.Translate(0,fly_DY * GamePlay.GAUSS25[fly_F_Y_count],0f);
					fly_F_Y_count++;
					if(fly_F_Y_count >= 25){
						FlyCheckIndex();
					}
				break;
			case Skill.FLY:
					transform.Translate(0,fly_DY * GamePlay.GAUSS25[fly_F_Y_count],0f);
					fly_F_Y_count++;
					if(fly_F_Y_count >= 25){
						FlyCheckIndex();
					}
				break;
			}
		}
	}
	
	/// <summary>
	/// Alternates between 0 and 1, so SkillManager.fly_pos needs at least two entries.
	/// </summary>
	int target_fly_index = 0;
	
	/// <summary>
	/// Spawns a copy of the given object as a child at the player's origin with unit scale.
	/// </summary>
	public GameObject AddEffect(Object ob){
			GameObject g = Instantiate(ob) as GameObject;
			g.transform.parent = transform;
			g.transform.localScale =  Vector3.one;
			g.transform.localPosition = Vector3.zero;
		return g;
	}
	
	void MagnetHitCoin(GameObject coin){
		coin.GetComponent<Coin>().target = this.transform;
		
	}
	
	
	/// <summary>
	/// Positive values add to COIN_BONUS and pick a sound: 1, 2 and 3 have their own, any larger
	/// value shares the fourth. A value of zero or less makes the coin a power-up chosen by
	/// COIN_TYPE, with FLY lasting 5 seconds.
	/// </summary>
	public void GetCoin(Coin coin){
		if(coin.VALUE > 0){
			GamePlay.COIN_BONUS += coin.VALUE;
			if(coin.VALUE == 1){
				SoundManager.playOneShot(SoundManager.Instance.r_get_star_01);
			}else if(coin.VALUE == 2){
				SoundManager.playOneShot(SoundManager.Instance.r_get_star_02);
			}else if(coin.VALUE == 3){
				SoundManager.playOneShot(SoundManager.Instance.r_get_star_03);
			}else{
				SoundManager.playOneShot(SoundManager.Instance.r_get_star_04);
			}
		}else{
			switch(coin.COIN_TYPE){
			case CoinType.MAGNET:
				SetSkill(Skill.MAGNET);
				break;
			case CoinType.FLY:
				SetSkill(Skill.FLY, 5f);
				break;
			case CoinType.SHIELD:
				SetSkill(Skill.SHIELD);
				break;
			}
		}
	}
	
	/// <summary>
	/// Starts a new flight leg: resets the step count and measures the vertical gap to the next
	/// waypoint from where the player is now.
	/// </summary>
	void FlyCheckIndex(){
		fly_F_Y_count = 0;
		fly_target = SkillManager.I.fly_pos[target_fly_index];
		target_fly_index++;
		if(target_fly_index == 2){
			target_fly_index = 0;
		}
		fly_DY = fly_target.transform.position.y - transform.position.y;
	}
	
	
	/// <summary>
	/// Puts the player back into play: ends the shield, FLY and FLY_DISTANCE (not MAGNET or
	/// FLY_LAST), sets local y to -6, moves x onto the target, stops motion and clears the pause
	/// and end flags. STAGE is left as it was.
	/// </summary>
	public void Revive_without_skill () {
		EndSkill(Skill.SHIELD);
		EndSkill(Skill.FLY_DISTANCE);
		EndSkill(Skill.FLY);
		transform.localPosition = new Vector3(transform.localPosition.x,-6f,transform.localPosition.z);
		transform.position = new Vector3(GamePlay.I.target.position.x,transform.position.y,transform.position.z);
		rigidbody2D.velocity = Vector2.zero;
		
		GamePlay.IS_PAUSE_GAME = false;
		GamePlay.IS_END_GAME = false;
	}
	
	/// <summary>
	/// After reviving, a FLY flight lasts time seconds, during which hits destroy obstacles instead
	/// of killing.
	/// </summary>
	public void Revive(float time = 5){
		Revive_without_skill();
		SetSkill(Skill.FLY,time);
	}
	
	private IEnumerator counting_end;
	/// <summary>
	/// Jumping and sliding are blocked during FLY and FLY_DISTANCE; FLY_LAST does not block them.
	/// </summary>
	bool CanJumpOrDown(){
		foreach(Skill s in MY_SKILL){
			if(s == Skill.FLY || s == Skill.FLY_DISTANCE){
				return false;
			}
		}
		return true;
	}
}
