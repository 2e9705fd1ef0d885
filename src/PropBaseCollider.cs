/*
 * When the object named PropTrigger on layer 12 enters, the prop's type selects one effect on the
 * player, scene, task, audio or UI managers. The prop is then recycled whatever its type. TypeData
 * supplies speed amounts and the random-prop argument. BaseData is parsed as an int for sections,
 * roads, sky maps, way points and environments, and is passed as a string for knowledge.
 */
using UnityEngine;

public class PropBaseCollider : BaseCollider 
{
	void OnTriggerEnter(Collider other)
	{
		// Both the layer and the name must match, so other layer-12 colliders pass through with no
		// effect.
		if(other.gameObject.layer == 12 && other.gameObject.name == "PropTrigger")
		{
			switch (type) 
			{
			// The direction props open guide panels 1 to 4, in the order Right, Left, Up, Down.
			case PropType.Right:
				SingletonNoMono<RCGuideManager>.Instance.DisPlayGuidePanel(1);
				break;
			case PropType.Left:
				SingletonNoMono<RCGuideManager>.Instance.DisPlayGuidePanel(2);
				break;
			case PropType.Up:
				SingletonNoMono<RCGuideManager>.Instance.DisPlayGuidePanel(3);
				break;
			case PropType.Down:
				SingletonNoMono<RCGuideManager>.Instance.DisPlayGuidePanel(4);
				break;
				
			case PropType.Coin:
				SceneSectionManager.Instance.GetCoin();
				// Coin adds to the scene's coin count and plays the Coin sound. CoinPackage
				// instead plays coin1 and the big-coin effect.
				SEHAudioManager.Instance.PlayAudio("Coin", false, true, AudioType.Sound);
				break;
			case PropType.MagentInvisible:
				SEHCharacterManager.Instance.pPlayer.OpenMagnetFun();
				break;
			case PropType.MagentProp:
				SEHCharacterManager.Instance.pPlayer.OpenMagnetPropFun();
				// MagentProp, Acc and ShieldProp each also count one collision toward their task
				// type. MagentInvisible and Shield do not.
				TaskCalManager.Instance.Collision(TaskCalType.Magnet,1);
				break;
			case PropType.Invincible:
				break;
			case PropType.Coin_X2:
				// The bonus animation played here is also what ActionPlayAni plays.
				SEHCharacterManager.Instance.pPlayer.OpenDoubleCoinFun();
				SEHCharacterManager.Instance.pPlayer.PlayeBounsAnim();
				break;
			case PropType.Score_X2:
				break;
			case PropType.Acc: //Speed Up
				SEHAudioManager.Instance.PlayAudio("speed", false, true, AudioType.Sound);
				SEHCharacterManager.Instance.pPlayer.CallSpeedUp();
				// Counts sprint pickups on the scene manager, separately from the task count.
				SceneSectionManager.Instance.pSprint++;
				TaskCalManager.Instance.Collision(TaskCalType.Sprint,1);
				break;
			case PropType.DoubleJump:
				break;
			case PropType.Shield:
				SEHCharacterManager.Instance.pPlayer.OpenShieldFun();
				break;
			case PropType.SpeedDown:
				// Mathf.Abs makes the type decide the sign. For TypeData 3 or -3, SpeedDown passes
				// -3, SpeedUp passes +3, and SpeedFix fixes the speed at 3.
				SEHCharacterManager.Instance.pPlayer.ChangeSpeed(-Mathf.Abs(TypeData));
				break;
			case PropType.SpeedUp:
				SEHCharacterManager.Instance.pPlayer.ChangeSpeed(Mathf.Abs(TypeData));
				break;
			case PropType.SpeedFix:
				SEHCharacterManager.Instance.pPlayer.FixSpeed(Mathf.Abs(TypeData));
				break;
			case PropType.NormaUI:
				break;
			case PropType.BossUI:
				break;
			case PropType.FlyUp:
				SEHCharacterManager.Instance.pPlayer.CallBlowFly();
				// Only a FlyUp with TypeData 1 counts as a trampoline and a blowing task hit.
				// Other values only launch the player.
				if(TypeData == 1)
				{
					SceneSectionManager.Instance.pTrampoline++;
					TaskCalManager.Instance.Collision(TaskCalType.Blowing,1);
				}

				break;
			case PropType.Flying:
				// Flying and Rocket make the same call.
				SEHCharacterManager.Instance.pPlayer.CallRocket();
				break;
			case PropType.ToyBall:
				break;
			case PropType.Rocket:
				SEHCharacterManager.Instance.pPlayer.CallRocket();
				break;
			case PropType.SpaceAirIsland:
				// BaseData gives the first argument, and each space type passes its own fixed
				// second value.
				SceneSectionManager.Instance.ChangeSectionSpace(int.Parse(BaseData),91);
				break;
			case PropType.SpaceSubway:
				SceneSectionManager.Instance.ChangeSectionSpace(int.Parse(BaseData),92);
				break;
			case PropType.SpaceRealWorld:
				SceneSectionManager.Instance.RealWorldSectionSpace();
				break;
			case PropType.CoinPackage:
				SEHCharacterManager.Instance.pPlayer.EatBigCoinEff();
				SEHAudioManager.Instance.PlayAudio("coin1", false, true, AudioType.Sound);
				break;
			case PropType.ClearSkills:
				SEHCharacterManager.Instance.pPlayer.ClearSkill();
				break;
			case PropType.TaskPoint:
				// The PropSection stored by Init goes along with the parsed BaseData.
				TaskCalManager.Instance.TaskPropLogic(int.Parse(BaseData),PropSection);
				break;
			case PropType.TaskCleanPoint:
				TaskCalManager.Instance.CleanTaskInfo();
				break;
			case PropType.RewardPoint:
				break;
			case PropType.GiftPoint:
				// Gifts are offered only after the guide is finished. Which list is sent depends
				// on pIsFirstEndless.
				if(RCPlayerData.Instance.pIsFinishGuide)
				{
					if(!RCPlayerData.Instance.pIsFirstEndless)
					{
						System.Collections.Generic.List<int> newGift = new System.Collections.Generic.List<int>(){219,201};
						UIManager.Instance.GiftClickList(newGift, null);
					}
					else
					{
						System.Collections.Generic.List<int> newGift = new System.Collections.Generic.List<int>(){210};
						UIManager.Instance.GiftClickList(newGift, null);
					}
				}
				break;
			case PropType.Cannon:
				break;
			case PropType.SkySpecail:
				SceneSectionManager.Instance.SetSkySpecail();
				break;
			case PropType.SkyRestore:
				SceneSectionManager.Instance.SetSkyRestore();
				break;
			case PropType.UIDisaaper:
				SingletonNoMono<RCUILogic>.Instance.DeleteAllUIPanel();
				break;
			case PropType.FinishLevel:
				SceneSectionManager.Instance.FinishLevel();
				break;
			case PropType.RandomProp:
				var curPanel = GameStateManager.Instance.pCurrentGS.GetUIPage<RCGamePanel>();
				if(curPanel!= null && curPanel.pIsShow){
				}
				SceneSectionManager.Instance.RandomPropFunc(TypeData);
				break;
			case PropType.RoadCut:
				// BaseData must parse as an int road position.
				SEHCharacterManager.Instance.pPlayer.ChangeRoadPos(int.Parse(BaseData));
				break;
			case PropType.ShieldProp:
				SEHCharacterManager.Instance.pPlayer.OpenShieldFun();
				TaskCalManager.Instance.Collision(TaskCalType.Shield,1);
				break;

			case PropType.WeaponIn:
				SEHCharacterManager.Instance.pPlayer.OpenFireModel();
				break;

			case PropType.WeaponOut:
				SEHCharacterManager.Instance.pPlayer.CloseFireModel();
				break;

			// All three boss call types start the same boss war.
			case PropType.CallBoss:
				SEHCharacterManager.Instance.pPlayer.CallBossWar();
				break;
				
			case PropType.CallBoss2:
				SEHCharacterManager.Instance.pPlayer.CallBossWar();
				break;
			case PropType.CallBoss3:
				SEHCharacterManager.Instance.pPlayer.CallBossWar();
				break;

			case PropType.FlightProp:
				break;
				
			case PropType.SetSky:
				SkyBoxLogic.Instance.SetSkyMap(int.Parse(BaseData),true);
				break;

			case PropType.AchievementProp:
				SingletonNoMono<RCUILogic>.Instance.Achievement();
				break;
				
			case PropType.MonsterHit:
				break;
				
			case PropType.BossUp:
				break;
				
			case PropType.BossAim:
				break;

			case PropType.BossForbidden:
				SingletonNoMono<RCGuideManager>.Instance.BossForbidden();
				break;
			
			case PropType.BgMusicCommon:
				break;
			
			case PropType.BgMusicDungeon:
				break;
				
			case PropType.BgMusicMonster:
				break;
				
			case PropType.ActionPlayAni:
				SEHCharacterManager.Instance.pPlayer.PlayeBounsAnim();
				break;

			case PropType.WayPoint:
				// The prop root must carry a PointGroupBase. Its point-group list and the parsed
				// BaseData go to the way-point logic.
				SingletonNoMono<SEHWayPointLogic>.Instance.SwtichFunction(goTf_PParent.GetComponent<PointGroupBase>().GetPointList_Group(),int.Parse(BaseData));
				break;

			// Only Card01 counts toward the card task. Card02 to Card05 only play the sound.
			case PropType.Card01:
				TaskCalManager.Instance.Collision(TaskCalType.Card,1);
				SEHAudioManager.Instance.PlayAudio("coin1", false, true, AudioType.Sound);
				break;

			case PropType.Card02:
				SEHAudioManager.Instance.PlayAudio("coin1", false, true, AudioType.Sound);
				break;

			case PropType.Card03:
				SEHAudioManager.Instance.PlayAudio("coin1", false, true, AudioType.Sound);
				break;

			case PropType.Card04:
				SEHAudioManager.Instance.PlayAudio("coin1", false, true, AudioType.Sound);
				break;

			case PropType.Card05:
				SEHAudioManager.Instance.PlayAudio("coin1", false, true, AudioType.Sound);
				break;

			case PropType.Egg01:
				RCPlayerData rcPlayerData = RCPlayerData.Instance;
				// Only Egg01 sets IsPickEgg, and only while the guide is unfinished.
				if (!rcPlayerData.pIsFinishGuide)
				{
					rcPlayerData.IsPickEgg = true;
				}
				SEHAudioManager.Instance.PlayAudio("GetProp", false, true, AudioType.Sound);
				// Each egg case saves its egg number, shows the collect panel, sets GetEgg, adds a
				// game prop and sets the egg icon.
				RCGamePanel rcGamePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>(null);
				RCPlayerData.Instance.SaveEgg(1);
				rcGamePanel.EggCollectPanel();
				SEHGameData.Instance.GetEgg = true;
				RCPlayerData.Instance.addGameProp(20033);
				// The nested formats build the sprite path. For egg 1, this gives
				// Image/RCat/RCGamePanel/Egg_1.
				rcGamePanel.EggPic.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCGamePanel/{0}", string.Format("Egg_{0}", 1))));	
				break;
			case PropType.Egg02:
				// Egg02 and Egg03 skip the guide check. Otherwise they differ from Egg01 only in
				// egg number and prop id.
				SEHAudioManager.Instance.PlayAudio("GetProp", false, true, AudioType.Sound);
				RCGamePanel rcGamePanel2 = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>(null);
				RCPlayerData.Instance.SaveEgg(2);
				rcGamePanel2.EggCollectPanel();
				SEHGameData.Instance.GetEgg = true;
				RCPlayerData.Instance.addGameProp(20034);
				rcGamePanel2.EggPic.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCGamePanel/{0}", string.Format("Egg_{0}", 2))));	

				break;
			case PropType.Egg03:
				SEHAudioManager.Instance.PlayAudio("GetProp", false, true, AudioType.Sound);
				RCGamePanel rcGamePanel3 = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>(null);
                RCPlayerData.Instance.SaveEgg(3);
				rcGamePanel3.EggCollectPanel();
				SEHGameData.Instance.GetEgg = true;
				RCPlayerData.Instance.addGameProp(20035);
				rcGamePanel3.EggPic.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCGamePanel/{0}", string.Format("Egg_{0}", 3))));	
				break;
			// Fruit picks up five coins through the UI logic and counts one fruit task. Each named
			// fruit does the same, and also adds its prop id and shows a tip.
			case PropType.Fruit:
                SEHAudioManager.Instance.PlayAudio("coin1", false, true, AudioType.Sound);
				SEHCharacterManager.Instance.pPlayer.RoleGetRobotCoinEff();
				SingletonNoMono<RCUILogic>.Instance.PickCoin(5);
				SEHAudioManager.Instance.PlayAudio("coin1", false, true, AudioType.Sound);
				TaskCalManager.Instance.Collision(TaskCalType.Fruit,1);
				break;
			case PropType.Watermelon://西瓜
				// In each named fruit case, the same id is added to player data and shown in the
				// tip.
				SEHAudioManager.Instance.PlayAudio("coin1", false, true, AudioType.Sound);
				RCPlayerData.Instance.addGameProp(20029);
				RCGamePanel fruitPanel8 = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>(null);
				fruitPanel8.GetPropTip(20029, 1);
				SingletonNoMono<RCUILogic>.Instance.PickCoin(5);
				TaskCalManager.Instance.Collision(TaskCalType.Fruit,1);
				break;
			case PropType.Cherry://樱桃
				SEHAudioManager.Instance.PlayAudio("coin1", false, true, AudioType.Sound);
				RCPlayerData.Instance.addGameProp(20031);
				RCGamePanel fruitPanel10 = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>(null);
				fruitPanel10.GetPropTip(20031, 1);
				SingletonNoMono<RCUILogic>.Instance.PickCoin(5);
				TaskCalManager.Instance.Collision(TaskCalType.Fruit,1);
				break;
			case PropType.Banana://香蕉
				SEHAudioManager.Instance.PlayAudio("coin1", false, true, AudioType.Sound);
				RCPlayerData.Instance.addGameProp(20030);
				RCGamePanel fruitPanel9 = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>(null);
				fruitPanel9.GetPropTip(20030, 1);
				SingletonNoMono<RCUILogic>.Instance.PickCoin(5);
				TaskCalManager.Instance.Collision(TaskCalType.Fruit,1);
				break;
			case PropType.Lemon://柠檬
				SEHAudioManager.Instance.PlayAudio("coin1", false, true, AudioType.Sound);
				RCPlayerData.Instance.addGameProp(20032);
				RCGamePanel fruitPanel11 = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>(null);
				fruitPanel11.GetPropTip(20032, 1);
				SingletonNoMono<RCUILogic>.Instance.PickCoin(5);
				TaskCalManager.Instance.Collision(TaskCalType.Fruit,1);
				break;
			case PropType.Strawberry://草莓
				SEHAudioManager.Instance.PlayAudio("coin1", false, true, AudioType.Sound);
				RCPlayerData.Instance.addGameProp(20028);
				RCGamePanel fruitPanel7 = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>(null);
				fruitPanel7.GetPropTip(20028, 1);
				SingletonNoMono<RCUILogic>.Instance.PickCoin(5);
				TaskCalManager.Instance.Collision(TaskCalType.Fruit,1);
				break;
			case PropType.Knowledge:
				RCGamePanel knowPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>(null);
				// BaseData reaches the panel as an unparsed string.
				knowPanel.CollectInit(BaseData);
				break;
			case PropType.ScenePlane:
				break;
			case PropType.Chase:
				SEHCharacterManager.Instance.pPlayer.ActiveChase(true);
				break;
			case PropType.Enviroment:
				// BaseData must parse as an int environment index.
				MonoSingleton<SEHEnviromentLogic>.Instance.SetEnviroment(int.Parse(BaseData));
				break;
			default:
				break;
			}
			// This runs for every type, including those with empty cases, so each pickup acts once
			// and its prop is removed.
			Recycle();
		}
	}
	
}
