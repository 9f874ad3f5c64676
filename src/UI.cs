/*
 * Runs the in-game item HUD. Start shows an avatar for each usable owned item, applies
 * CourageShield and FlyingShoe at once and offers an Accelerator button, and autoreset removes
 * offered buttons after 5 seconds. On death SetEndGame offers LifeRelay and FinalRush buttons; a
 * click on any button runs CLick, which clears all buttons, consumes the item and applies it to
 * the player.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UI : MonoBehaviour {

	public static UI I = null;
	public static int NUM_MAX_ITEM = 5;


	public UILabel LENGTH_PASS;
	public UILabel LB_COIN;

	public UI2DSprite[] ITEM_AVATAR;

	public Object prefap_skill_button;
	private BetterList<GameObject> list_buttons = null;
	public bool[] ITEM_AVATAR_used = null;

	void Awake(){
		I = this;

		list_buttons = new BetterList<GameObject>();

		// One flag per avatar slot, so the shield and flying shoe are applied at most once even if
		// Items lists them twice.
		ITEM_AVATAR_used = new bool[ITEM_AVATAR.Length];
		for(int i = 0;i < ITEM_AVATAR_used.Length;i ++){
			ITEM_AVATAR_used[i] = false;
		}
	}

	void Start () {
		for(int i = 0;i < ITEM_AVATAR.Length;i ++){
			ITEM_AVATAR[i].gameObject.SetActive(false);
		}

		// Avatar indexes run up to 5, so ITEM_AVATAR needs at least six entries.
		foreach(ItemData it in StUserItems.Items){
			ItemType t = (ItemType)it.id;
			switch(t){
			case ItemType.Box:
				if(StUserItems.canUse(ItemType.Box)){
					ITEM_AVATAR[0].gameObject.SetActive(true);
				}
				break;
			case ItemType.Accelerator:
				if(StUserItems.canUse(ItemType.Accelerator)){
					ITEM_AVATAR[1].gameObject.SetActive(true);
					AddButton(ItemType.Accelerator);
				}
				break;
			case ItemType.CourageShield:
				if(StUserItems.canUse(ItemType.CourageShield)){
					ITEM_AVATAR[2].gameObject.SetActive(true);
					if(!ITEM_AVATAR_used[2]){
						ITEM_AVATAR_used[2] = true;
						Player.I.SetSkill(Skill.SHIELD);
						StUserItems.useItem(ItemType.CourageShield);
					}
				}
				break;
			case ItemType.LifeRelay:
				if(StUserItems.canUse(ItemType.LifeRelay)){
					ITEM_AVATAR[3].gameObject.SetActive(true);
				}
				break;
			case ItemType.FinalRush:
				if(StUserItems.canUse(ItemType.FinalRush)){
					ITEM_AVATAR[4].gameObject.SetActive(true);
				}
				break;
			case ItemType.FlyingShoe:
				if(StUserItems.canUse(ItemType.FlyingShoe)){
					ITEM_AVATAR[5].gameObject.SetActive(true);
					if(!ITEM_AVATAR_used[5]){
						ITEM_AVATAR_used[5] = true;
						// Reset here removes buttons added earlier in the loop, such as the
						// Accelerator one, so the order of Items decides whether it stays.
						Reset();
						Player.I.SetSkill(Skill.FLY_DISTANCE, 2000);
						StUserItems.useItem(ItemType.FlyingShoe);
					}
				}
				break;
			}
		}

		StartCoroutine(autoreset());
	}

	IEnumerator autoreset(){
		yield return new WaitForSeconds(5f);
		Reset();
	}

	/// <summary>
	/// Offers revive buttons after death and reports whether any was offered. Only the last button
	/// added gets the timeout that shows the end-game popup.
	/// </summary>
	public bool SetEndGame(){
		Reset();
		bool isHaveItemEndgame = false;
		ButtonItem button = null;
		foreach(ItemData it in StUserItems.Items){
			ItemType t = (ItemType)it.id;
			switch(t){
			case ItemType.LifeRelay:
				if(StUserItems.canUse(ItemType.LifeRelay)){
					button = AddButton(ItemType.LifeRelay);
					isHaveItemEndgame = true;
				}
				break;
			case ItemType.FinalRush:
				if(StUserItems.canUse(ItemType.FinalRush)){
					button = AddButton(ItemType.FinalRush);
					isHaveItemEndgame = true;
				}
				break;
			}
		}
		if(button != null){
			button.onTimeOut += ShowEndGame;
		}
		return isHaveItemEndgame;
	}

    public void ShowEndGame(){
		Player.I.ShowEndGame();
	}

	/// <summary>
	/// Destroys every offered button; the list holds only what AddButton added.
	/// </summary>
	public void Reset(){
		for(int i = 0; i < list_buttons.size;i++){
			Destroy(list_buttons[i].gameObject);
		}
		list_buttons.Clear();
	}
	/// <summary>
	/// Lists the button so Reset removes it; a click on it uses its own item.
	/// </summary>
	public ButtonItem AddButton(ItemType item){
		ButtonItem t = ButtonItemHolder.CreateButton(item);
		list_buttons.Add(t.gameObject);
		t.onClickUse += delegate { CLick(item); };
		return t;
	}

	/// <summary>
	/// A click on any offered button lands here; Reset first removes all others, including a second
	/// revive option.
	/// </summary>
	public void CLick(ItemType ITEM_TYPE)
    {
		I.Reset();

		StUserItems.useItem(ITEM_TYPE);
		switch(ITEM_TYPE){
		case ItemType.Accelerator:
			Player.I.SetSkill(Skill.FLY_DISTANCE, 400f);
			break;
		case ItemType.FinalRush:
			Player.I.Revive_without_skill();
			Player.I.SetSkill(Skill.FLY_LAST, 400f);
			break;
		case ItemType.LifeRelay:
			Player.I.Revive(5f);
			break;
		}
    }
}
