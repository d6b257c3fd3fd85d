/*
 * Plays Unity Ads video placements and applies game effects when they end. Start finds the Main
 * component on the /Main object and initializes the Advertisement service with a game ID chosen by
 * platform. ShowAd and ShowRewardedAd try the "video" or "rewardedVideo" placement and fall back
 * to the AdMob component when it isn't ready. Both result callbacks clear Main.pause, and the
 * rewarded one reads the RewardMode stored at show time to revive character 2, set the green timer
 * or unlock an item.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace Yandere{
    public class UnityAdsScript : MonoBehaviour {
        /// <summary>
        /// Mode passed to ShowRewardedAd and kept until HandleShowResultReward runs: 0 revives
        /// character 2, 1 sets the green timer, and 2 or more unlocks item RewardMode-2.
        /// </summary>
        int RewardMode;
        Main main;
        public AdMob admob;

        // Use this for initialization
        void Start () {
            // Without a /Main object this returns before initializing ads and main stays null, but
            // every reward mode in HandleShowResultReward reads main, so rewards depend on this
            // lookup succeeding.
            if( GameObject.Find("/Main") == null ) { return;}
            main = GameObject.Find("/Main").GetComponent<Main>();

            if (Advertisement.isSupported) {
                // The Windows editor uses the Android ID with test mode on; iPhone uses the iOS ID
                // and any other supported platform the Android ID, both with test mode off.
                if (Application.platform == RuntimePlatform.WindowsEditor) {
                    Advertisement.Initialize ("YOUR_ANDROID_GAME_ID",true);
                    Debug.Log ("unityAds:supported test");
                } else {
                    if (Application.platform == RuntimePlatform.IPhonePlayer) {
                        Advertisement.Initialize("YOUR_IOS_GAME_ID",false);
                        Debug.Log ("unityAds:supported iOS");
                    } else {
                        Advertisement.Initialize("YOUR_ANDROID_GAME_ID",false);
                        Debug.Log ("unityAds:supported Android");
                    }
                }
            } else {
                Debug.Log ("unityAds:Platform not supported");
            }
        }

        // Show an ad
        public void ShowAd () {
            // When the placement isn't ready the AdMob interstitial is shown instead, and
            // HandleShowResult is not registered on that path, so this class does not clear
            // Main.pause there.
            if (Advertisement.IsReady ("video")) {
                Debug.Log ("unity ad ready");
                var options = new ShowOptions {
                    resultCallback = HandleShowResult
                };
                Advertisement.Show ("video", options);
                Debug.Log("UnityAds inter show.");
            } else {
                Debug.Log ("Unity ad not ready");
                admob.ShowInterstitial();

            }
        }

        /// <summary>
        /// Runs when the interstitial video ends; the result is only logged, and Main.pause is
        /// cleared whatever the result was.
        /// </summary>
        private void HandleShowResult (ShowResult result) {
            switch (result) {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log ("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError ("The ad failed to be shown.");
                break;
            }
            
            Main.pause = false;
        }

        //--リワードビデオ--
        public void ShowRewardedAd (int mode) {
            if (Advertisement.IsReady ("rewardedVideo")) {
                // RewardMode is set only when the ad is actually shown, so the callback reads the
                // mode of this request; the AdMob fallback receives the mode as an argument
                // instead.
                RewardMode = mode;
                Debug.Log("rewardedVideo is ready");
                var options = new ShowOptions {
                    resultCallback = HandleShowResultReward
                };
                Advertisement.Show ("rewardedVideo", options);
            } else {
                Debug.Log("unity rewardedVideo is not ready");
                admob.pushAds(mode);
            }
        }

        /// <summary>
        /// Only a Finished result grants the reward; Skipped and Failed just log, and Main.pause is
        /// cleared for every result.
        /// </summary>
        private void HandleShowResultReward (ShowResult result) {
            switch (result) {
            case ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                if(RewardMode == 0 ){
                    //ゲームオーバーをなかったことに。//
                    Main.Characters[2].clearMurderNo(2);
                    // Character 2's death and exit flags, ragdoll, animator and NavMesh agent are
                    // restored so it can move and be controlled again.
                    Main.Characters[2].isDead = false;
                    Main.Characters[2].isExit = false;
                    Main.Characters[2].restoreRagDoll(2,true,true);
                    Main.Characters[2].anim.enabled = true;
                    Main.Characters[2].agent.enabled = true;
                    Main.Characters[2].agent.updatePosition=true;
                    Main.Characters[2].agent.updateRotation=true;
                    Main.Characters[2].isCrouch = false;
                    Main.Characters[2].freeze = false;
                    Main.Characters[2].anim.SetBool("APPREHENDED",false);
                    // hp is refilled to hpMax and Main.isGameOver cleared, ending the game-over
                    // state.
                    Main.Characters[2].hp = Main.Characters[2].hpMax;
                    Main.isGameOver = false;
                    // The music for BGMmode 0 to 3 is restarted; any other value leaves the music
                    // unchanged.
                    if(main.BGMmode == 0 ) { main.playBGM(main.BgmClip);}
                    if(main.BGMmode == 1 ) { main.playBGM(main.SoundEffect19);}
                    if(main.BGMmode == 2 ) { main.playBGM(main.SoundEffect18);}
                    if(main.BGMmode == 3 ) { main.playBGM(main.ChaseBgm);}
                    // Each present, living, not exited character of type 45 or 1 to 4 stops
                    // crouching and says the same line in either language. Main.Characters is
                    // indexed with the CharacterObjects count, so the two lists have to stay in
                    // step.
                    for(int cnt = 0;cnt < Main.CharacterObjects.Count;cnt++) {
                        if( Main.CharacterObjects[cnt] == null ) { continue;}
                        if( Main.Characters[cnt].isDead ) { continue;}
                        if( Main.Characters[cnt].isExit ) { continue;}
                        if( Main.Characters[cnt].type == 45 || (1 <= Main.Characters[cnt].type && Main.Characters[cnt].type <= 4)) {
                            Main.Characters[cnt].isCrouch = false;
                            Main.Characters[cnt].anim.SetBool("Crouch",false);
                            if(Main.English) { Main.Characters[cnt].showTalkText("Lucky you!");}else { Main.Characters[cnt].showTalkText("Lucky you!");}
                        }
                    }
                }
                if(RewardMode == 1 ){
                    // 水筒10分の１
                    main.Environment.greenTimer = 1800;
                    main.envSave();
                }
                if(RewardMode >= 2 ){
                    // アイテムアンロック
                    main.Environment.lockItem[RewardMode-2] = 1;
                    main.LockItems[RewardMode-2].sprite = main.UnLockSprite;
                    main.envSave();
                    main.setLockItems(RewardMode);
                }
                break;
            case ShowResult.Skipped:
                Debug.Log ("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError ("The ad failed to be shown.");
                break;
            }
            
            Main.pause = false;
        }
    
    }
}
