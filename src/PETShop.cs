/*
 * Drives one pet entry in a shop screen. On enable it reads the saved purchase and in-use state,
 * shows the lock overlay while the pet is not bought, and moves the single "in use" marker owned
 * by ShopManager under this entry's anchor. Appear and Disappear play Spine animations on track 0,
 * and Appear queues idle after it.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

public class PETShop : MonoBehaviour {

	public float ratioProperties1 =1f, ratioProperties2 = 1f;
	public string description;
	public int indexPET;
	public int cost;
	public int costOffset;

	public int ratioProperties3;

	[SerializeField]
	private SkeletonAnimation skeletonAnimation;

	[SerializeField]
	private string stateAppear;
	[SerializeField]
	private string stateDisappear;
	[SerializeField]
	private string stateIdle;

	[HideInInspector]
	public bool isBought = false;

	[SerializeField]
	private GameObject lockPET;
	[SerializeField]
	private GameObject usedPET;

	/// <summary>
	/// True only on the entry that last placed the shared marker, so only that entry hides it when
	/// another pet comes into use.
	/// </summary>
	private bool usedOld = false;

	void Start(){
		if(stateDisappear == null){
			stateDisappear = stateIdle;
		}
	}

	// update current pet in shoping
	void OnEnable(){
		SetState();
	}

	public void SetState(){
		bool isInUse = SaveData.GetIndexPETUse() == indexPET;
		if(InfoPET.IsBought(indexPET)){
			isBought = true;
		}else{
			isBought = false;
		}

		lockPET.SetActive(!isBought);


		GameObject used = ShopManager.shopManager.used;
		if(isBought && isInUse){
			usedOld = true;
			used.SetActive(true);
			// SetParent keeps world transforms by default, so the marker's scale is reset to one
			// afterwards to match the anchor's scale.
			used.transform.position = usedPET.transform.position;
			used.transform.SetParent(usedPET.transform);
			used.transform.localScale = Vector3.one;
		}else if(!isInUse && usedOld){
			usedOld = false;
			used.SetActive(false);
		}
	}

	public void Appear(){
		skeletonAnimation.AnimationState.SetAnimation(0,stateAppear,true);
		// The appear animation loops, so idle is queued to start 0.5 seconds after appear starts
		// rather than when it ends.
		skeletonAnimation.AnimationState.AddAnimation(0,stateIdle,true,0.5f);
	}

	public void Disappear(){
	  skeletonAnimation.AnimationState.SetAnimation(0,stateDisappear,true);
	}
	 
}
