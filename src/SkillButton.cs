/*
 * Spends the item set in ITEM_TYPE when CLick runs: offered HUD buttons are cleared, the item is
 * consumed, and its flight or revive effect goes to the player.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour {


	public UI2DSprite SPRITE;
	public ItemType ITEM_TYPE;

	void Start () {
	}
	
	void Update () {
	}


	public void CLick(){
		UI.I.Reset();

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
