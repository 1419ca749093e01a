/*
 * Serializable set of boolean flags; the constructor turns on rotation, alpha, position, scale,
 * attract and repel effects and leaves path off, while the remaining flags keep the false default.
 */
using System;

[Serializable]
public class PropertyAffectsData
{
	public  PropertyAffectsData ()
	{
		isAffectRotation = true ;
		isAffectAlpha = true ;
		isAffectPosition = true ;
		isAffectScale = true ;
		// Path is the only affect flag that starts off.
		isAffectPath = false;
		isAffectAttractPoint = true;
		isAffectRepelPoint = true;
	}

	public bool isAffectRotation ;
	public bool isAffectAlpha ;
	public bool isAffectPosition ;
	public bool isAffectScale ;
	public bool isAffectPath;
	public bool isAffectAttractPoint;
	public bool isAffectRepelPoint;
	public bool hasAddFishScore;
	public bool isNeedAddFishScore;
	public bool hasKillFishJiaBei;
	public bool isNeedReward;
	public bool isExperience;
	public bool isNeedAddKilledFish;
	public bool isNeedPlayHittedAni;
	public bool addGold;
	public bool m_AddExp;
	public bool m_ReferenceFishIntegral;
}
