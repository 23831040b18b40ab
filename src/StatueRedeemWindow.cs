/*
 * Shows a gladiator statue type and lets the player buy statues and open them, driven by a small
 * state machine with idle, info and open states. Open(StatueSO) stores the statue type and enters
 * the info state. That state renders the statue model to a texture, fills the class icons, rarity
 * and min–max stat ranges, and wires the open and purchase buttons. The statue GameObject is
 * shared by both active states. The open state plays the statue's vibration and break animations,
 * swaps the render over to the spawned fighter, reveals its real stats one by one and then asks
 * for a name. Close moves to the idle state so the active state's Exit cleans up before the
 * renderer closes.
 */
using DG.Tweening;
using Reborn.TaskManaging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class StatueRedeemWindow : FENLAREXWindow
{
    #region STATES
    /// <summary>
    /// Created in Awake; every state change goes through it so the matching Enter and Exit run.
    /// </summary>
    private FSM fsm;
    /// <summary>
    /// Set by Open(StatueSO) before the info state is entered; every state reads it through the
    /// owner cast.
    /// </summary>
    private StatueSO statueType;

    [Serializable]
    public class StatueIdleState : FSM.FSMState
    {
    }

    [Serializable]
    public class StatueInfoState : FSM.FSMState
    {
        public Text availableStatues;
        public RebornButton openButton;
        public FENLAREXMultiResourceButton resourceButton;
        public FENLAREXBuyHardButton hardButton;
        public Text maxGladiators;
        public GameObject guaranteeItemsContent;
        /// <summary>
        /// Builds the whole info view on each entry. statueType must already be set. iconList needs
        /// at least as many entries as there are unlock groups, and the min–max dictionary needs a
        /// key for each of the six stat names, or the indexing throws.
        /// </summary>
        public override void Enter(Hashtable _parameters)
        {
            base.Enter(_parameters);

            StatueRedeemWindow statueRedeeemWindow = owner as StatueRedeemWindow;

            Generate3DView();

            FighterTypeUnlockSO.UnlockGroupSerializableContent[] allGroups = statueRedeeemWindow.fighterTypesUnlocks.GetUnlocksGroups();

            for(int i = 0; i < allGroups.Length; ++i)
            {
                FighterTypeUnlockSO.UnlockGroupSerializableContent unlockGroup = allGroups[i];
                statueRedeeemWindow.iconList[i].Initialize(statueRedeeemWindow.fighterTypesUnlocks, unlockGroup);
            }

           // Ranges use the HQ level minus one, while HandleOnOpenStatue passes the game data's HQ
           // level unchanged when rolling the fighter.
           Dictionary<string, StatueSO.MinMaxStats> minMaxStats = statueRedeeemWindow.statueType.CalculateMinMax(CityManager.GetHqLevel() - 1);

            //Set Rarity
            statueRedeeemWindow.rarityStars.SetRarities(statueRedeeemWindow.statueType.minRarity, statueRedeeemWindow.statueType.maxRarity);
            // White marks the range view; the open state recolours the stars yellow once the
            // rolled rarity is known.
            statueRedeeemWindow.rarityStars.SetColor(Color.white);
            statueRedeeemWindow.attackStat.SetStat(minMaxStats[StatType.ATTACK.ToString()].min.ToString(), minMaxStats[StatType.ATTACK.ToString()].max.ToString());
            statueRedeeemWindow.defenseStat.SetStat(minMaxStats[StatType.DEFENSE.ToString()].min.ToString(), minMaxStats[StatType.DEFENSE.ToString()].max.ToString());
            statueRedeeemWindow.healthStat.SetStat(minMaxStats[StatType.HEALTH.ToString()].min.ToString(), minMaxStats[StatType.HEALTH.ToString()].max.ToString());
            statueRedeeemWindow.armorStat.SetStat(minMaxStats[StatType.ARMOR.ToString()].min.ToString(), minMaxStats[StatType.ARMOR.ToString()].max.ToString());
            statueRedeeemWindow.movementStat.SetStat(minMaxStats[StatType.MOVEMENT_POINTS.ToString()].min.ToString(), minMaxStats[StatType.MOVEMENT_POINTS.ToString()].max.ToString());
            statueRedeeemWindow.damageStat.SetStat(minMaxStats[StatType.DAMAGE.ToString()].min.ToString(), minMaxStats[StatType.DAMAGE.ToString()].max.ToString());
            // Guarantee items and rarity range are mutually exclusive: equipped statues show the
            // first, others the second.
            guaranteeItemsContent.gameObject.SetActive(statueRedeeemWindow.statueType.equipedStatue);

            statueRedeeemWindow.rarityContent.SetActive(!statueRedeeemWindow.statueType.equipedStatue);

            uint statuesOwned = GameFSM.gameData.GetOwnedStatues(statueRedeeemWindow.statueType);
            RefreshStatuesOwned(statuesOwned);
            // Subscribed here and removed in Exit, so each entry adds exactly one handler.
            openButton.OnClickEvent += HandleOnOpenStatue;
            openButton.gameObject.SetActive(true);

            // The returned key is shown as the hiring message; RefreshStatuesOwned uses the same
            // key to disable opening when it is not empty.
            string cantHireFighter = CityManager.Instance.CanHireFighter();
            maxGladiators.text = RebornLocalization.Get(cantHireFighter);
        }

        /// <summary>
        /// Reuses the statue model or instantiates one, makes it draggable and auto-rotating, and
        /// renders it into render3D. A destroyed Unity object compares equal to null, so once the
        /// info state's Exit has destroyed the statue, a later call builds a new one.
        /// </summary>
        public void Generate3DView()
        {
            StatueRedeemWindow statueRedeeemWindow = owner as StatueRedeemWindow;

            if (statueRedeeemWindow.statue == null)
            {
                statueRedeeemWindow.statue = statueRedeeemWindow.statueType.InstantiateModel();
            }

            OrbitalObject orbital = statueRedeeemWindow.statue.GetComponent<OrbitalObject>();
            if (orbital == null)
            {
                orbital = statueRedeeemWindow.statue.AddComponent<OrbitalObject>();
            }

            // Dragging on the render image drives the orbit, so the player can rotate the 3D view
            // by dragging.
            orbital.Btn = statueRedeeemWindow.render3D.GetComponent<DragButton>();
            orbital.autoRotation = true;
            orbital.enabled = true;

            statueRedeeemWindow.objRenderer.ShowPlane = true;
            // The render texture is sized to the on-screen pixel size of the render3D rect. For
            // example, a rect drawn at 400.6×300.2 pixels yields a 400×300 texture, since the
            // casts truncate.
            Vector2 rectSize = ObjectRenderer.GetRectTransformSizeInPixels(CityHud.Instance.hudCamera, statueRedeeemWindow.render3D.transform as RectTransform);

            statueRedeeemWindow.objRenderer.OpenInstantiated(statueRedeeemWindow.statue, "STATUE_3D", (int)rectSize.x, (int)rectSize.y, 15, 10f, 30, true);

            orbital.ToggleRotateAroundPivot();

            // Clear, re-enable and re-point at the renderer's texture; FighterInstantiatedCallback
            // repeats these three steps for the fighter.
            statueRedeeemWindow.render3D.Remove(true);
            statueRedeeemWindow.render3D.gameObject.SetActive(true);
            statueRedeeemWindow.render3D.SetTexture(statueRedeeemWindow.objRenderer.GetRenderTexture());
        }

        /// <summary>
        /// Shows the owned count and picks one purchase button by cost currency. Both buttons are
        /// hidden first, so only one is ever visible. Called on enter, after each purchase and when
        /// a statue is opened.
        /// </summary>
        private void RefreshStatuesOwned(uint statuesOwned)
        {
            StatueRedeemWindow statueRedeeemWindow = owner as StatueRedeemWindow;

            availableStatues.text = statuesOwned.ToString();

            resourceButton.gameObject.SetActive(false);
            hardButton.gameObject.SetActive(false);

            string cantHireFighter = CityManager.Instance.CanHireFighter();

            // Opening needs both a free hiring slot (a null or empty key) and at least one statue.
            // statuesOwned is unsigned, so <= 0 only matches zero.
            if (!string.IsNullOrEmpty(cantHireFighter) || statuesOwned <= 0)
            {
                openButton.interactable = false;
            }
            else
            {
                openButton.interactable = true;
            }

            FENLAREXResourcesCollection cost = statueRedeeemWindow.statueType.GetCurrentCost();

            // Hard-coin costs go through hardButton, which calls AddBoughtStatue directly. Any
            // other currency goes through resourceButton and BuyWithResources, which also
            // subtracts the cost.
            if (cost.type != ResourceTypes.HARD_COIN)
            {
                resourceButton.gameObject.SetActive(true);
                resourceButton.Initialize(new FENLAREXResourcesCollection[] { cost }, 0, BuyWithResources, "_BUY_STATUE");
            }
            else
            {
                hardButton.gameObject.SetActive(true);
                hardButton.Initialize("STATUE", "TEST_CONTEXT", AddBoughtStatue, cost.quantity);
            }
        }

        /// <summary>
        /// Final step of a non-hard-coin purchase: subtracts the current cost, then grants the
        /// statue. It is also handed to the buy-hard window, so buying missing resources finishes
        /// the same way.
        /// </summary>
        void ResourcesCallback(bool _bought)
        {
            if (_bought)
            {
                StatueRedeemWindow statueRedeeemWindow = owner as StatueRedeemWindow;
                FENLAREXResourcesCollection cost = statueRedeeemWindow.statueType.GetCurrentCost();
                FENLAREXResourcesManager.Instance.TrySubstract(cost);
                AddBoughtStatue(_bought);
            }
        }

        /// <summary>
        /// Grants one statue, redraws the count and buttons, records the spend and saves. The cost
        /// sent to the tracker is read after AddStatue has run.
        /// </summary>
        void AddBoughtStatue(bool _bought)
        {
            if (_bought)
            {
                StatueRedeemWindow statueRedeeemWindow = owner as StatueRedeemWindow;

                GameFSM.gameData.AddStatue(statueRedeeemWindow.statueType);
                uint statuesOwned = GameFSM.gameData.GetOwnedStatues(statueRedeeemWindow.statueType);
                RefreshStatuesOwned(statuesOwned);

                FENLAREXResourcesCollection cost = statueRedeeemWindow.statueType.GetCurrentCost();
                EventTracker.Instance.RemoveResources(cost, EventTracker.ResourcesEventsTypes.Gladiator, statueRedeeemWindow.statueType.ToString());

                SaveGameManager.Instance.SaveGame();
            }
        }

        /// <summary>
        /// Result of the resource button. True completes the purchase. False opens the buy-hard
        /// window with the difference GetResourcesDiff returns for the current cost, and that
        /// window returns through ResourcesCallback.
        /// </summary>
        void BuyWithResources(bool _bought)
        {
            StatueRedeemWindow statueRedeeemWindow = owner as StatueRedeemWindow;

            if (_bought)
            {
                ResourcesCallback(true);
            }
            else
            {
                ResourcesCollection<ResourceTypes> difference = FENLAREXResourcesManager.Instance.GetResourcesDiff(statueRedeeemWindow.statueType.GetCurrentCost());
                FENLAREXBuyHardWindow.Instance.Open("BUY_RESOURCES", ResourcesCallback, null, difference);
            }
        }

        /// <summary>
        /// Rolls a fighter for this statue type, shows the count one lower, reports the opening,
        /// then closes all windows and hands the fighter to the presentation window. The open
        /// button is only interactable with at least one statue, so the unsigned subtraction starts
        /// from 1 or more.
        /// </summary>
        void HandleOnOpenStatue(GameObject _source)
        {
            StatueRedeemWindow statueRedeeemWindow = owner as StatueRedeemWindow;

            //Open Fighter
            int hqLevel = GameFSM.gameData.GetHqLevel();
            FighterData data = FighterManager.Instance.GetRandomStatueFighter(statueRedeeemWindow.statueType, hqLevel);
            uint statuesOwned = GameFSM.gameData.GetOwnedStatues(statueRedeeemWindow.statueType);
            RefreshStatuesOwned(statuesOwned - 1);

            EventTracker.Instance.GladiatorStatueOpen(statueRedeeemWindow.statueType, data);

            CloseAll();
            CityHud.Instance.OpenGladiatorPresentationWindow(data, false, statueRedeeemWindow.statueType);
        }

        /// <summary>
        /// Hides all buttons and removes the click handler. The statue survives only a move to the
        /// open state, which still needs it for the break animation; any other next state destroys
        /// it.
        /// </summary>
        public override void Exit(FSM.FSMState _nextState)
        {
            StatueRedeemWindow statueRedeeemWindow = owner as StatueRedeemWindow;
            base.Exit(_nextState);

            resourceButton.gameObject.SetActive(false);
            hardButton.gameObject.SetActive(false);
            openButton.gameObject.SetActive(false);

            openButton.OnClickEvent -= HandleOnOpenStatue;

            if (_nextState != statueRedeeemWindow.openStatueState)
                MonoBehaviour.Destroy(statueRedeeemWindow.statue);
        }
    }

    [Serializable]
    public class StatueOpenState : FSM.FSMState
    {
        public Transform particlesAnchor;
        public AudioClip clip;
        public Text gladiatorDescription;

        public delegate void VoidDelegate();
        /// <summary>
        /// Raised once the player has confirmed a name in HandleOnWriteNameEnd.
        /// </summary>
        public event VoidDelegate OnGladiatorOpenEnded;

        //Particle Reference
        private ParticleSystem cachedParticles;
        /// <summary>
        /// Prefab; each opening instantiates its own copy into cachedParticles, which Exit
        /// destroys.
        /// </summary>
        public ParticleSystem particles;
        public AudioClip startBreakingSound;

        //Audio Clip
        public AudioClip vibrateStatueSound;
        public AudioClip audioClipGladiator;

        private WriteTextWindow nameWindow;

        /// <summary>
        /// Set from the instantiation callback; HandleOnWriteNameEnd renames this instance.
        /// </summary>
        FighterData data;

        /// <summary>
        /// Grow time of each stat pulse; the matching shrink runs outside the sequence for the same
        /// time.
        /// </summary>
        public float statAnimationTime = 0.3f;
        public float descriptionAnimationTime = 0.3f;

        //Gameobjects
        GameObject gladiatorObj;
        /// <summary>
        /// Kept so the vibration sound started in Enter can be stopped when the break animation
        /// ends.
        /// </summary>
        AudioSource vibrateStatueAudioSource;

        /// <summary>
        /// Expects a FighterData under the "data" key. Freezes the statue's orbit, turns its
        /// forward to world -Z over 0.2 s, fades in the dark background, starts the vibration
        /// animation and sound, and requests the fighter asynchronously. The sequence continues in
        /// FighterInstantiatedCallback.
        /// </summary>
        public override void Enter(Hashtable _parameters)
        {
            base.Enter(_parameters);
            StatueRedeemWindow myOwner = owner as StatueRedeemWindow;

            // This local is used only to request the fighter; the data field is filled by the
            // callback.
            FighterData data = (FighterData)_parameters["data"];


            Animator statueVibration = myOwner.statue.GetComponent<Animator>();

            myOwner.statue.GetComponent<OrbitalObject>().autoRotation = false;
            myOwner.statue.GetComponent<OrbitalObject>().enabled = false;

            DOTween.To(() => myOwner.statue.transform.forward, x => myOwner.statue.transform.forward = x, Vector3.back, 0.2f);

            myOwner.darkBackground.enabled = true;
            myOwner.darkBackground.color = Color.white;
            // From() makes the tween start at the zero value and end at the white just set, over
            // 0.35 s.
            DOTween.To(() => myOwner.darkBackground.color,
                x => myOwner.darkBackground.color = x, Vector3.zero, 0.35f).From();

            statueVibration.Play("StatueVibration");
            vibrateStatueAudioSource = SoundManager.Instance.Play2DSound(vibrateStatueSound, true, pitch: 1f, mixerType: SoundManager.SoundMangerAudiomixers.CARDS);

            FighterManager.Instance.InstantiateAsyncFighter(data.id, data, true, true, FighterInstantiatedCallback, null,
                new FIGHTER_PREFABS[] { FIGHTER_PREFABS.STATS, FIGHTER_PREFABS.VISUAL, FIGHTER_PREFABS.CITY });

            // Close stays hidden until HandleOnWriteNameEnd shows it again after naming.
            myOwner.closeButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Runs when the fighter is ready. It stores the fighter, sets the render camera and makes
        /// the fighter orbit its centre of mass while looking at that camera. It then starts the
        /// statue's break animation with sound and particles and waits for the animation's
        /// completion event. The renderer is not switched to the fighter yet, so the statue stays
        /// on screen while breaking.
        /// </summary>
        void FighterInstantiatedCallback(GameObject _gladiator, FighterData _data)
        {
            StatueRedeemWindow statueRedeeemWindow = owner as StatueRedeemWindow;

            gladiatorObj = _gladiator;
            data = _data;

            statueRedeeemWindow.objRenderer.ShowPlane = true;
            statueRedeeemWindow.objRenderer.SetCameraAttributes(15f, 10f, 30f);

            OrbitalObject orbital = gladiatorObj.AddComponent<OrbitalObject>();

            orbital.ToggleRotateArroundCenterOfMass();

            gladiatorObj.GetComponent<FighterCityController>().ToogleLookAt(statueRedeeemWindow.objRenderer.Cam.transform.transform);

            statueRedeeemWindow.render3D.Remove(true);
            statueRedeeemWindow.render3D.gameObject.SetActive(true);
            statueRedeeemWindow.render3D.SetTexture(statueRedeeemWindow.objRenderer.GetRenderTexture());

            gladiatorObj.GetComponent<OrbitalObject>().Btn = statueRedeeemWindow.render3D.GetComponent<DragButton>();

            Animator statueVibration = statueRedeeemWindow.statue.GetComponent<Animator>();

            statueVibration.Play("StatueBreak");

            SoundManager.Instance.Play2DSound(startBreakingSound);
            cachedParticles = MonoBehaviour.Instantiate(particles);
            // Parented without keeping world position, then placed on the anchor and moved to its
            // layer.
            cachedParticles.transform.SetParent(particlesAnchor, false);
            cachedParticles.transform.position = particlesAnchor.position;
            cachedParticles.transform.MoveToLayer(particlesAnchor.gameObject.layer);

            // The statue's StatueAnimNotification reports the end of StatueBreak; the handler
            // unsubscribes itself.
            statueVibration.GetComponent<StatueAnimNotification>().OnComplete += HandleOnAnimationComplete;
        }

        /// <summary>
        /// Swaps the rendered object from the statue to the fighter and plays its level-up
        /// animation and sound. It then schedules the statue's removal after 3 s, runs the stat
        /// reveal and dims unrelated class icons. Finally it fades the background back toward zero
        /// over 0.5 s and stops the vibration sound.
        /// </summary>
        void HandleOnAnimationComplete()
        {
            StatueRedeemWindow myOwner = owner as StatueRedeemWindow;

            Vector2 rectSize = ObjectRenderer.GetRectTransformSizeInPixels(CityHud.Instance.hudCamera, myOwner.render3D.transform as RectTransform);
            myOwner.objRenderer.OpenInstantiated(gladiatorObj, "FIGHTER_WINDOW_3D", (int)rectSize.x, (int)rectSize.y, 15, 10f, 30, true);

            myOwner.statue.GetComponent<StatueAnimNotification>().OnComplete -= HandleOnAnimationComplete;
            gladiatorObj.SetActive(true);
            gladiatorObj.GetComponent<CityFighter>().LevelUpAnimation();

            //Play SOund
            SoundManager.Instance.Play2DSound(audioClipGladiator, SoundManager.SoundMangerAudiomixers.COMMON_SFXS);

            //Apagar Estatua
            GameObject.Destroy(myOwner.statue.gameObject, 3);

            //Stats Animations
            FighterStats fighterStats = gladiatorObj.GetComponent<FighterStatsMonobehaviourWrapper>().fighterStats;
            StatsAnimations(fighterStats, data);

            // Fades every class icon outside this fighter's unlock group to half alpha over 0.3 s.
            AlphaClasses(data.visualPrefab);

            DOTween.To(() => myOwner.darkBackground.color,
                    x => myOwner.darkBackground.color = x, Vector3.zero, 0.5f);

            // The source was returned when the sound started in Enter; it is cleared after
            // stopping.
            vibrateStatueAudioSource.Stop();
            vibrateStatueAudioSource = null;
        }

        /// <summary>
        /// Sets alpha on each icon whose unlock group differs from that of the given visual prefab.
        /// A null or empty prefab, or one with no unlock entry, leaves content null, so every icon
        /// changes. Exit uses this with alpha 1 and time 0 to restore all icons at once.
        /// </summary>
        void AlphaClasses(string _visualPrefab, float _alpha = 0.5f, float _time = 0.3f)
        {
            StatueRedeemWindow statueRedeeemWindow = owner as StatueRedeemWindow;
            FighterTypeUnlockSO.SerializableContent content = null;

            if (!string.IsNullOrEmpty(_visualPrefab))
            {
                content = statueRedeeemWindow.fighterTypesUnlocks.SearchFighterUnlock(_visualPrefab);
            }

            foreach (ClassIconStatue iconClassStatue in statueRedeeemWindow.iconList)
            {
                if (content == null || iconClassStatue.UnlockGroup.unlockGroup != content.unlockGroup)
                {
                    iconClassStatue.ChangeAlpha(_alpha, _time);
                }
            }
        }

        /// <summary>
        /// Builds one DOTween sequence. The description pulses first. Then each of the six stats
        /// and the rarity stars grows to 1.2, switches to the rolled value in yellow with particles
        /// and a sound, and shrinks in its own tween. With the default 0.3 s times: 0.6 + 7 × 0.3 +
        /// 1 s interval = 3.7 s before the name window opens.
        /// </summary>
        private void StatsAnimations(FighterStats _stats, FighterData _data)
        {
            StatueRedeemWindow myOwner = owner as StatueRedeemWindow;

            Sequence animationSequence = DOTween.Sequence();
            gladiatorDescription.gameObject.SetActive(true);
            gladiatorDescription.text = RebornLocalization.Get(FighterManager.Instance.GetFighterClass(_data.type).GetCharacterInfo(_data.visualPrefab).descriptionKey);
            // Two yoyo loops make one grow-and-return, so this step lasts twice
            // descriptionAnimationTime.
            animationSequence.Append(gladiatorDescription.transform.DOScale(1.1f, descriptionAnimationTime).SetLoops(2, LoopType.Yoyo));
            animationSequence.Append(myOwner.attackStat.transform.DOScale(1.2f, statAnimationTime).OnComplete(() =>
            {
                myOwner.attackStat.SetStat(_stats.GetStat(StatType.ATTACK).GetTotalIntValue().ToString(), Color.yellow);
                myOwner.attackStat.ActivateParticles();
                SoundManager.Instance.Play2DSound(clip);
                // Not appended, so the next stat starts growing while this one shrinks.
                myOwner.attackStat.transform.DOScale(Vector3.one, statAnimationTime).OnComplete(() => myOwner.attackStat.DeactivateParticles());
            }));

            animationSequence.Append(myOwner.defenseStat.transform.DOScale(1.2f, statAnimationTime).OnComplete(() =>
            {
                myOwner.defenseStat.SetStat(_stats.GetStat(StatType.DEFENSE).GetTotalIntValue().ToString(), Color.yellow);
                myOwner.defenseStat.ActivateParticles();
                SoundManager.Instance.Play2DSound(clip);
                myOwner.defenseStat.transform.DOScale(Vector3.one, statAnimationTime).OnComplete(() => myOwner.defenseStat.DeactivateParticles());
            }));

            animationSequence.Append(myOwner.healthStat.transform.DOScale(1.2f, statAnimationTime).OnComplete(() =>
            {
                myOwner.healthStat.SetStat(_stats.GetStat(StatType.HEALTH).GetTotalIntValue().ToString(), Color.yellow);
                myOwner.healthStat.ActivateParticles();
                SoundManager.Instance.Play2DSound(clip);
                myOwner.healthStat.transform.DOScale(Vector3.one, statAnimationTime).OnComplete(() => myOwner.healthStat.DeactivateParticles());
            }));

            animationSequence.Append(myOwner.armorStat.transform.DOScale(1.2f, statAnimationTime).OnComplete(() =>
            {
                myOwner.armorStat.SetStat(_stats.GetStat(StatType.ARMOR).GetTotalIntValue().ToString(), Color.yellow);
                myOwner.armorStat.ActivateParticles();
                SoundManager.Instance.Play2DSound(clip);
                myOwner.armorStat.transform.DOScale(Vector3.one, statAnimationTime).OnComplete(() => myOwner.armorStat.DeactivateParticles());
            }));

            animationSequence.Append(myOwner.movementStat.transform.DOScale(1.2f, statAnimationTime).OnComplete(() =>
            {
                myOwner.movementStat.SetStat(_stats.GetStat(StatType.MOVEMENT_POINTS).GetTotalIntValue().ToString(), Color.yellow);
                myOwner.movementStat.ActivateParticles();
                SoundManager.Instance.Play2DSound(clip);
                myOwner.movementStat.transform.DOScale(Vector3.one, statAnimationTime).OnComplete(() => myOwner.movementStat.DeactivateParticles());
            }));

            animationSequence.Append(myOwner.damageStat.transform.DOScale(1.2f, statAnimationTime).OnComplete(() =>
            {
                myOwner.damageStat.SetStat(_stats.GetStat(StatType.DAMAGE).GetTotalIntValue().ToString(), Color.yellow);
                myOwner.damageStat.ActivateParticles();
                SoundManager.Instance.Play2DSound(clip);
                myOwner.damageStat.transform.DOScale(Vector3.one, statAnimationTime).OnComplete(() => myOwner.damageStat.DeactivateParticles());
            }));

            animationSequence.Append(myOwner.rarityStars.transform.DOScale(1.2f, statAnimationTime).OnComplete(() =>
            {
                // The range shown in the info state is replaced by the single rarity rolled for
                // this fighter.
                myOwner.rarityStars.SetRarity(_data.rarity);
                myOwner.rarityStars.SetColor(Color.yellow);
                // The particles come from a StatMinMaxUIText on the same object as rarityStars.
                myOwner.rarityStars.GetComponent<StatMinMaxUIText>().ActivateParticles();
                SoundManager.Instance.Play2DSound(clip);
                myOwner.rarityStars.transform.DOScale(Vector3.one, statAnimationTime).OnComplete(() => myOwner.rarityStars.GetComponent<StatMinMaxUIText>().DeactivateParticles());
            }));

            // AppendInterval returns the sequence itself, so this OnComplete fires after every
            // step and the 1 s pause.
            animationSequence.AppendInterval(1f).OnComplete(() =>
            {
                nameWindow = CityHud.Instance.OpenWriteTextWindow(_data.name, "NAME_FIGHTER_TITLE", FighterManager.FIGHTER_NAME_MAX_LENGH);
                nameWindow.OnWriteNameEnd += HandleOnWriteNameEnd;
            });
        }

        /// <summary>
        /// Unsubscribes from the name window, applies the entered name to the fighter data, shows
        /// the close button again and raises OnGladiatorOpenEnded.
        /// </summary>
        void HandleOnWriteNameEnd(string newName)
        {
            StatueRedeemWindow statueRedeeemWindow = owner as StatueRedeemWindow;

            nameWindow.OnWriteNameEnd -= HandleOnWriteNameEnd;
            data.SetFighterName(newName);
            statueRedeeemWindow.closeButton.gameObject.SetActive(true);

            if (OnGladiatorOpenEnded != null)
            {
                OnGladiatorOpenEnded();
            }
        }

        /// <summary>
        /// Undoes the opening: hides the background and description, restores all icons to full
        /// alpha, and destroys the particles and the fighter. Both objects are created in
        /// FighterInstantiatedCallback, so this expects that callback to have run.
        /// </summary>
        public override void Exit(FSM.FSMState _nextState)
        {
            base.Exit(_nextState);

            StatueRedeemWindow myOwner = owner as StatueRedeemWindow;
            myOwner.darkBackground.enabled = false;

            MonoBehaviour.Destroy(cachedParticles.gameObject);
            gladiatorDescription.gameObject.SetActive(false);

            AlphaClasses(null, 1, 0f);

            MonoBehaviour.Destroy(gladiatorObj.gameObject);
        }
    }
    #endregion

    /// <summary>
    /// Inspector-configured states, registered with the FSM in Awake.
    /// </summary>
    public StatueInfoState infoState;
    public StatueOpenState openStatueState;
    public StatueIdleState statueIdleState;


    /// <summary>
    /// Indexed in unlock-group order by the info state's Enter.
    /// </summary>
    public List<ClassIconStatue> iconList;
    public StatMinMaxUIText attackStat;
    public StatMinMaxUIText defenseStat;
    public StatMinMaxUIText healthStat;
    public StatMinMaxUIText armorStat;
    public StatMinMaxUIText movementStat;
    public StatMinMaxUIText damageStat;
    public RarityStars rarityStars;
    public GameObject rarityContent;
    /// <summary>
    /// Replaced in Awake by the component found on the object tagged RenderToTextureCamera.
    /// </summary>
    public ObjectRenderer objRenderer;
    public RenderTextureImage render3D;
    public Image darkBackground;
    public FighterTypeUnlockSO fighterTypesUnlocks;

    /// <summary>
    /// Statue model shared by both active states. Generate3DView creates it; it is destroyed by the
    /// info state's Exit or 3 s after the break animation.
    /// </summary>
    GameObject statue;


    /// <summary>
    /// Creates the FSM, finds the shared renderer by tag and registers the three states. The
    /// background stays disabled until the open state enables it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        fsm = FSM.CreateFSM(this);
        objRenderer = GameObject.FindWithTag("RenderToTextureCamera").GetComponent<ObjectRenderer>();
        fsm.AddFSMState(infoState, openStatueState, statueIdleState);
        darkBackground.enabled = false;
    }

    /// <summary>
    /// Stores the type before changing to the info state, so that state's Enter can read it.
    /// base.Open() calls the base window directly, so the parameterless override below does not
    /// also build the 3D view here.
    /// </summary>
    public virtual void Open(StatueSO _statueType)
    {
        base.Open();
        statueType = _statueType;
        fsm.ChangeState(infoState);
    }

    /// <summary>
    /// Rebuilds the statue render only when the info state is current.
    /// </summary>
    public override void Open()
    {
        base.Open();
        if (fsm.GetCurrentState() == infoState)
        {
            infoState.Generate3DView();
        }
    }

    /// <summary>
    /// Switches to idle first, so the current state's Exit destroys its objects. It then closes the
    /// renderer and the window and unloads assets no longer referenced.
    /// </summary>
    public override void Close(bool _withAnimation)
    {
        fsm.ChangeState(statueIdleState);
        objRenderer.Close(true);
        base.Close(_withAnimation);
        Resources.UnloadUnusedAssets();
    }
}
