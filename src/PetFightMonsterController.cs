/*
 * Runs a boss fight beside the match board. InitBoss loads the boss's life and sprites, Reset
 * loads the current fruit and pet, and InitAngerValue sets the pet's anger threshold. Each cleared
 * chain calls FruitAttackBoss, which plays up to five staggered hits on the life display before
 * taking the whole damage from the real life, while UpdatePetAngryData turns score gains into pet
 * attacks. A display life drives the heart fill and percentage label; a real life decides when
 * BossDied fires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PetFightMonsterController : MonoBehaviour {
    /// <summary>
    /// Divides the one-star score to get the score needed per pet anger attack; see InitAngerValue.
    /// </summary>
    private const int PET_ANGER_RATE = 2;
    public UISprite PetSprite;
    public UISprite MonsterSprite;
    public GameObject BossContainer;
    public GameObject PetContainer;
    public Animator BossHitAnimator;
    public Animator FruitStartAnimator;
    public GameObject FruitContainer;

    public GameObject[] FruitFailList;

    public GameObject XinEffect;
    public UISprite HeartInside;
    public UILabel SatisfactionLabel;
    /// <summary>
    /// InitBoss overwrites this from the boss data when bossId is positive; it is the divisor for
    /// the heart fill.
    /// </summary>
    private int mBossTotalLifeValue = 500;
    private int mBossCurrentLifeValue;
    /// <summary>
    /// Runs ahead of mBossCurrentLifeValue during staggered hits, so the heart fills hit by hit
    /// while the real life drops only after the last hit.
    /// </summary>
    private int mBossCurrentLifeDisplayValue;
    /// <summary>
    /// Stays 1 until InitAngerValue sets it.
    /// </summary>
    private int mPetMaxAngryValue = 1;
    private int mPetCurrentAngryValue;
    private int mPetAngryFightCount;
    private bool mIsStageFightBoss;
    private Pet mCurrentFightPet;
	private zoo.Fruit mCurrentFruit;

	private int mBossId;
	private int mBossStyleId;
	
	// Use this for initialization
	void Start () {
	}

    void OnEnable()
    {
		// Subscribed here and removed in OnDisable, so a disabled controller gets no fruit events.
		zooGame.Instance.EventManager.FruiteDropComplete += FruiteDropComplete;
        zooGame.Instance.EventManager.FruitHitComplete += FruiteHitComplete;
    }

    void FruiteHitComplete()
    {
    }

    void FruiteDropComplete()
    {
        FruitStartAnimator.enabled = true;
        // Restarts the state on layer 0 from normalized time 0, so each drop replays it from the
        // beginning.
        FruitStartAnimator.Play("shuiguo_diaoluo",0,0f);
    }

    void OnDisable()
    {
        zooGame.Instance.EventManager.FruiteDropComplete -= FruiteDropComplete;
        zooGame.Instance.EventManager.FruitHitComplete -= FruiteHitComplete;
    }

    public void Reset()
    {
		// FruitAttackBoss and UpdatePetAngryData read mCurrentFruit for damage and fruit level.
		mCurrentFruit = FruitConfigDataLoader.GetInstance().GetCurrentFruitData();
        InitCurrentPet();
        // Resetting the count makes the next anger attack measured from score zero again.
        mPetAngryFightCount = 0;
        HeartInside.fillAmount = 0;
        SatisfactionLabel.text = "0";
    }

    private void InitCurrentPet()
    {
        mCurrentFightPet = Pet.GetCurrentPet();
        // With no current pet the pet view is hidden and mCurrentFightPet stays null, which
        // UpdatePetAngryData checks.
        if (mCurrentFightPet == null)
        {
            PetContainer.SetActive(false);
            return;
        }
        PetSprite.spriteName = ZooUtils.ToPetSpriteName(mCurrentFightPet.PetId);
        ZooUtils.FitSpriteHeight(PetSprite);
    }

    public void InitBoss(int bossId)
    {
		mBossId = bossId;
		mBossStyleId = int.Parse(StageBossDataLoader.GetInstance().GetBossStyleId(mBossId));

		// A non-positive id means no boss: mIsStageFightBoss is false and both attack methods
		// return at once.
		if (mBossId > 0) {
						MonsterSprite.spriteName = ZooUtils.ToPetSpriteName(mBossStyleId);
						ZooUtils.FitSpriteHeight (MonsterSprite);

						BossContainer.SetActive (true);
						MonsterSprite.gameObject.SetActive (true);
						mIsStageFightBoss = true;
						mBossTotalLifeValue = StageBossDataLoader.GetInstance ().GetBossTotalLife (bossId);
						mBossCurrentLifeValue = mBossTotalLifeValue;
						mBossCurrentLifeDisplayValue = mBossTotalLifeValue;
						FruitContainer.SetActive(true);
						InitFruitDisplays();
		} else {
			mIsStageFightBoss = false;
			BossContainer.SetActive(false);
			FruitContainer.SetActive(false);
		}
    }

	/// <summary>
	/// Rebuilds each fail slot with a fresh display of the current fruit's level and hides it;
	/// UpdateFruitDisplays reveals them later.
	/// </summary>
	void InitFruitDisplays(){
		zoo.Fruit currentFruit = FruitConfigDataLoader.GetInstance().GetCurrentFruitData();
		for(int i = 0; i < FruitFailList.Length ; i++){
			GameObject fruitContainer = FruitFailList[i];
			ZooUtils.RemoveChildren(fruitContainer);
			
			GameObject fruitDisplay = zooGame.Instance.PoolManager.CreateFruitDisplay(currentFruit.dwLevel2);
			ZooUtils.AttachParent(fruitDisplay,fruitContainer);
			fruitContainer.SetActive(false);
		}
	}

    /// <summary>
    /// Reveals slots by heart fill: slot 0 always, slot 1 above 0.5, slot 2 above 0.75, slot 3 at
    /// 1. For example, fill 0.8 shows slots 0 to 2. Slots are never hidden here, and FruitFailList
    /// needs four entries.
    /// </summary>
    public void UpdateFruitDisplays()
    {
		float fillAmount = HeartInside.fillAmount;
		ShowFruitFailList (0);
		if ( fillAmount > 0.5){
			ShowFruitFailList(1);
		}
		if (fillAmount > 0.75f) {
			ShowFruitFailList(2);
		}

		if (fillAmount >= 1f) {
			ShowFruitFailList(3);
		}
    }

	private void ShowFruitFailList(int index){
		FruitFailList[index].SetActive(true);
		UISprite fruitSprite = FruitFailList[index].GetComponentInChildren<UISprite>();
		if(fruitSprite){
			fruitSprite.width = 30;
			fruitSprite.height = 30;
		}
	}

    //每个消除动画完成时,如果为该关卡需要打水果,那么发水果攻击Boss
    //连击判断总共连消几次
    public void FruitAttackBoss(int fightCount)
    {
        if (!mIsStageFightBoss) {
			return;
		}

		// A boss already at zero life only re-fires BossDied and takes no further damage.
		if (IsBossDead())
		{
			EventExtensions.Fire(zooGame.Instance.EventManager.BossDied);
			return;
		}

        // Damage scales with chain length: fightCount 3 with attack 20 gives 60.
        int totalLifeReduce = fightCount * (int)mCurrentFruit.dwAttack;
        EventExtensions.Fire(zooGame.Instance.EventManager.FruiteFightOnce,fightCount);

        // Visible hits are capped at five; fightCount 7 still deals its full damage but shows five
        // hits.
        int attackCount = Mathf.Clamp(fightCount, 1, 5);
        StartCoroutine(LaterFightOnce(totalLifeReduce, attackCount));
    }

    bool IsBossDead(){
        return  mBossCurrentLifeValue <= 0;
    }

    /// <summary>
    /// Shows attackCount hits 0.2 s apart, each taking ceil(total/count) off the display value, and
    /// stops early if the display reaches zero. For example, 60 over 3 shows 20, 20, 20. Only after
    /// that is the whole total taken from the real life, so BossDied fires after the animation.
    /// </summary>
    IEnumerator LaterFightOnce(int totalLifeReduce, int attackCount)
    {
        yield return new WaitForSeconds(0.2f);
        FightOnce(totalLifeReduce, attackCount);
        for (int i = 0; i < attackCount - 1 ; i++)
        {
            if (mBossCurrentLifeDisplayValue <= 0)
            {
                break;
            }
            yield return new WaitForSeconds(0.2f);
            FightOnce(totalLifeReduce, attackCount);
        }
        ReduceBossLife(totalLifeReduce);
    }

    private void FightOnce(int totalLifeReduce, int attackCount)
    {
		// Rounding up lets the shown hits sum past the total: 10 over 3 shows 4 three times, and
		// the display clamps at zero.
		RefreshBossLifeBarDisplay(Mathf.CeilToInt((float)totalLifeReduce / attackCount));
		GameObject xin = Instantiate(XinEffect) as GameObject;
		xin.transform.position = XinEffect.transform.position;
		xin.SetActive(true);
		
		zoo.Loom.QueueOnMainThread(()=>
		                           {
			                       	DestroyImmediate(xin);
		                           },0.5f);
    }

    /*
     * 1，如果当前血量已经扣完，在直接扣血，该方法直接return
     * 2, 如果当前血量已经打到50%，需要更新怪兽图片
     * 注：该方法在瞬间调用，因此扣血表现需要在该方法中执行
     */
    public void UpdatePetAngryData(int currentScore)
    {
        // With no pet (its container hidden) there is no anger attack.
        if (!mIsStageFightBoss || mCurrentFightPet == null) return;

        // This is the score not yet spent on earlier attacks. With threshold 500 and one attack
        // done, score 1300 leaves 800, which is enough for another attack.
        mPetCurrentAngryValue = currentScore - mPetAngryFightCount * mPetMaxAngryValue;
        if (mPetCurrentAngryValue >= mPetMaxAngryValue)
        {
            if (IsBossDead())
            {
                return;
            }
			
            GameObject fruit = zooGame.Instance.PoolManager.CreateFruit(mCurrentFruit.dwLevel2);
			Transform fruitTransform = fruit.transform.GetChild(0);
			if(fruitTransform != null){
				fruitTransform.localScale = new Vector3(2,2,1);
			}

			// Pet damage hits the display and real life at once, with no staggered animation.
			int lifeReduce = mCurrentFightPet.GetCurrentAttack();
			RefreshBossLifeBarDisplay(lifeReduce);
			ReduceBossLife(lifeReduce);
			
			// At most one attack happens per call, even if the spare score covers several
			// thresholds.
			mPetAngryFightCount++;
			mPetCurrentAngryValue = mPetCurrentAngryValue - mPetMaxAngryValue;
		}
    }

    /// <summary>
    /// Real life is clamped at zero; reaching zero switches to the full sprite, fills the heart and
    /// fires BossDied.
    /// </summary>
    private void ReduceBossLife(int reduceLife)
    {
        mBossCurrentLifeValue -= reduceLife;
        mBossCurrentLifeValue = mBossCurrentLifeValue > 0 ?
                                mBossCurrentLifeValue : 0;

        if (mBossCurrentLifeValue <= 0)
        {
			MonsterSprite.spriteName = ZooUtils.ToPetFullSpriteName(mBossStyleId);
			ZooUtils.FitSpriteHeight (MonsterSprite);
			HeartInside.fillAmount = 1;
			SatisfactionLabel.text = "100%";
            EventExtensions.Fire(zooGame.Instance.EventManager.BossDied);
        }
    }

    private void RefreshBossLifeBarDisplay(int reducelifeValue)
    {
        // With total 500 and display 500, a hit of 60 leaves 440, fill (500-440)/500 = 0.12 and
        // label "12%".
        mBossCurrentLifeDisplayValue = mBossCurrentLifeDisplayValue - reducelifeValue >= 0 ?
                                       mBossCurrentLifeDisplayValue - reducelifeValue : 0;

		float fillAmount = (float)(mBossTotalLifeValue - mBossCurrentLifeDisplayValue) / mBossTotalLifeValue;
		HeartInside.fillAmount = fillAmount;
		SatisfactionLabel.text = Mathf.CeilToInt(fillAmount * 100) + "%";

		// Swaps to the half-way sprite once, the first time fill reaches 0.5 while the normal
		// sprite still shows.
		if(MonsterSprite.spriteName == ZooUtils.ToPetSpriteName(mBossStyleId) &&
		   fillAmount >= 0.5f){
			MonsterSprite.spriteName = ZooUtils.ToPetFeadSpriteName(mBossStyleId);
			ZooUtils.FitSpriteHeight (MonsterSprite);
		}
    }

    public void InitAngerValue(int score1)
    {
        // Integer division: a one-star score of 1000 makes every 500 points one pet attack.
        mPetMaxAngryValue = score1 / PET_ANGER_RATE;
    }
}
