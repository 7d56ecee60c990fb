using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Hud : MenuBase
{
	public static Hud Instance = null;
	public GameObject[] Icons;
	public GameObject PopupMessagePrefab;
	public GameObject PopupStringPrefab;
	public List<Vector2> ButtonPositions;

	public GameObject LoadedLevelInfoPrefab;
	public GameObject RestorationInfoPrefab;

	public GameObject BottomLinePixelImage;
	public GameObject WaveInfoTextBox;

	private Container _popupMessage;
	private Vector3 _popupMessagePosition = Vector3.zero;
	private Indicator[] _indicators;

	private float _popupMessageTimestamp = 0;
	private float _popupMessageDuration = 0;

	private Container _bottomLinePixelImage;
	private Container _waveInfoTextBox;

	private Vector3 _menuNextWavePosition = Vector3.zero;

	private Container _loadedLevelInfo;

	public GameObject CrosshairPrefab;
	public GameObject JumpingArrowPrefab;
	public Vector3 JumpingArrowPosition;
	private Container _jumpingArrow;
	private Container _restorationInfo;

    public GameObject RestorationPurchaseBoxPrefab;
    public Vector3 RestorationPurchaseBoxPosition = Vector3.zero;
    private Container _restorationPurchaseBox;

	public int Money
	{
		get
		{
			return _indicators[0].Value;
		}
		set
		{
			_indicators[0].Value = value;
		}
	}

	public int Tech
	{
		get
		{
			return _indicators[1].Value;
		}
		set
		{
			_indicators[1].Value = value;
		}
	}

	public int Lives
	{
		get
		{
			return _indicators[2].Value;
		}
		set
		{
			_indicators[2].Value = value;
		}
	}

	public Container ButtonTime
	{
		get
		{
			return buttons[1];
		}
	}

	void Start()
	{
		Instance = this;
	}

	void Update()
	{
		// dangerous trick to hide pause button
		if (GamePlay.IsBillingPaused())
		{
			buttons[4].myTransform.position = new Vector3(100500, 0, 0);
			myGUI.HideAllPauseMenus();
			HidePauseLevelInfo();
		}

		foreach (Indicator indicator in _indicators)
		{
			if (indicator != null)
			{
				indicator.Update();
			}
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			#if !UNITY_EDITOR
			if (Time.timeScale > 0)
			{
				GamePlay.PauseGame();
			}

			else if (!TutorialController.IsAnyTutorialActive)
			{
				if (myGUI.IsActiveMenu("MenuDiamondShop"))
				{
					PlayerPrefs.SetInt(Const.gameshop,0);
					GamePlay.enableGame();
					GamePlay.SwitchPause();
					return;
				}
				if (myGUI.IsActiveMenu("MenuEndMission"))
				{
					Persist.Save();
					Main.LoadMenuLevel();
					return;
				}
				else if (!myGUI.IsAnyPauseMenuActive())
				{
					HidePauseLevelInfo();
					myGUI.ShowMenu("MenuQuit");
				}
				else
				{
					if (myGUI.IsActiveMenu("MenuQuit"))
					{
						Persist.Save();
						Main.LoadMenuLevel();
					}
					else
					{
						myGUI.HideAllPauseMenus();
					}
				}
			}
			#endif
		}

		if (_popupMessage != null)
		{
			if (Time.realtimeSinceStartup - _popupMessageTimestamp >= _popupMessageDuration)
			{
				_popupMessage.ReturnToPool();
				_popupMessage = null;
			}
		}
	}

	public override void Command(Hashtable args)
	{
	}

	protected override void PostWakeUp()
	{
		EventManager.UpdateMissionTaskIndicator += OnUpdateMissionTaskIndicator;
		EventManager.onDestroyLoadedLevelTextBox += OnDestroyLoadedLevelTextBox;
		EventManager.onMenuEndMission += OnMissionEnd;

		_menuNextWavePosition = MenuNextWave.Instance.gameObject.transform.position;
		MenuNextWave.Instance.gameObject.transform.position = new Vector3(_menuNextWavePosition.x, -100500, 0);

		float screenOffset = Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale;
		ButtonPositions[0] += Vector2.right * screenOffset;
		ButtonPositions[1] += Vector2.right * screenOffset;
		ButtonPositions[2] += Vector2.right * screenOffset;
		ButtonPositions[3] += Vector2.right * screenOffset;
		
		ButtonPositions[5] -= Vector2.right * screenOffset;
		ButtonPositions[6] -= Vector2.right * screenOffset;

		ButtonPositions[7] += Vector2.right * screenOffset;

		ButtonPositions[8] += Vector2.left * screenOffset;
		ButtonPositions[9] += Vector2.left * screenOffset;
		ButtonPositions[10] += Vector2.left * screenOffset;
		ButtonPositions[11] += Vector2.left * screenOffset;

		buttons[0].WakeUp(myTransform, ButtonPositions[0]);
		buttons[1].WakeUp(myTransform, ButtonPositions[1]);
		buttons[2].WakeUp(myTransform, ButtonPositions[2]);
		buttons[3].WakeUp(myTransform, ButtonPositions[3]);
		buttons[4].WakeUp(myTransform, new Vector3(10500, 0, 0));

		buttons[5].WakeUp(myTransform, ButtonPositions[5]);
		buttons[5].myTransform.localScale = new Vector3(0.9f, 0.8f, 1);
		buttons[6].WakeUp(myTransform, ButtonPositions[6]);

		buttons[7].WakeUp(myTransform, ButtonPositions[7]);
		
		buttons[8].WakeUp(myTransform, new Vector3(10500, 0, 0));

		if (Screen.width <= 480)
		{
			buttons[9].WakeUp(myTransform, ButtonPositions[8]);
			buttons[10].WakeUp(myTransform, ButtonPositions[9]);
			buttons[11].WakeUp(myTransform, ButtonPositions[10]);
			buttons[12].WakeUp(myTransform, ButtonPositions[11]);
			buttons[12].myTransform.localPosition += new Vector3(0, 0, 2);
			buttons[10].myTransform.localScale = new Vector3(0.7f, 0.7f, 1);
			buttons[11].myTransform.localScale = new Vector3(0.7f, 0.7f, 1);
			buttons[12].myTransform.localScale = new Vector3(0.7f, 0.7f, 1);
		}
		else
		{
			buttons[9].WakeUp(myTransform, ButtonPositions[8]);
			buttons[10].WakeUp(myTransform, ButtonPositions[9]);
			buttons[11].WakeUp(myTransform, ButtonPositions[10]);
			buttons[12].WakeUp(myTransform, ButtonPositions[11]);
			buttons[12].myTransform.localPosition += new Vector3(0, 0, 2);
			buttons[10].myTransform.localScale = new Vector3(0.7f, 0.7f, 1);
			buttons[11].myTransform.localScale = new Vector3(0.7f, 0.7f, 1);
			buttons[12].myTransform.localScale = new Vector3(0.7f, 0.7f, 1);
		}

		if (GamePlay.SkillManager.GetSkillLevel(SkillTitle.FrenzyBase) != 0)
		{
			ShowFrenzyBlock();
		}
		else
		{
			HideFrenzyBlock();
		}

		float startX = Main.IsIphoneVersion ? -350 : -485;
		startX -= screenOffset;

		_indicators = new Indicator[Icons.Length];
		_indicators[0] = new Indicator(Icons[0], new Vector3(startX, Main.IsIphoneVersion ? -77 : 50, 0), myTransform);
		_indicators[1] = new Indicator(Icons[1], new Vector3(startX, Main.IsIphoneVersion ? -103 : 17, 0), myTransform);
		_indicators[2] = new Indicator(Icons[2], new Vector3(startX, Main.IsIphoneVersion ? -129 : -14, 0), myTransform);
		UpdateMoney(0);
		_indicators[1].Value = GamePlay.Tech;
		_indicators[2].Value = GamePlay.Lives;

		EventManager.onMoneyChange += UpdateMoney;
		EventManager.onTechChange += UpdateTech;
		EventManager.GamePause += OnGamePause;
		EventManager.GameUnpause += OnGameUnpause;

		if (EventManager.onHUDWakedUp != null)
		{
			EventManager.onHUDWakedUp();
		}

		Instance = this;
		myGUI.ShowMenu("LevelInfoMenu");


		if (PlayerPrefs.GetInt("MenulittleGiftShopbuy", 0) == 1)
		{
			GamePlay.Money = GamePlay.Money + 200;
			GamePlay.Tech = GamePlay.Tech + 100;
            PlayerPrefs.SetInt("MenulittleGiftShopbuy", 0);

		}

	}

	void OnMissionEnd()
	{
		EventManager.onMenuEndMission -= OnMissionEnd;
		HibernateWaveBackground();
	}

	void OnDestroyLoadedLevelTextBox()
	{
		EventManager.onDestroyLoadedLevelTextBox -= OnDestroyLoadedLevelTextBox;

		MenuNextWave.Instance.gameObject.transform.position = _menuNextWavePosition;

		WakeUpWaveBackground();
	}

	private void WakeUpWaveBackground()
	{
		HibernateWaveBackgroundStaticElements();

		if (GamePlay.State != GameState.Battle)
		{
			return;
		}

		MenuNextWave.Instance.gameObject.transform.position = _menuNextWavePosition;

		int offset = Const.NextWaveOffsets[GamePlay.VictoryTrigger.MissionTask];

		if (_bottomLinePixelImage == null)
		{
			_bottomLinePixelImage = ObjectPool.Get(BottomLinePixelImage);
			_bottomLinePixelImage.myGameObject.GetComponent<HudMenuMextWaveBackground>().AdditionalWidth = offset;
			_bottomLinePixelImage.WakeUp(myTransform, new Vector3((Main.IsIphoneVersion ? 50 : 206) - offset + Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale, Main.IsIphoneVersion ? -538 : -670));
		}

		if (_waveInfoTextBox == null)
		{
			_waveInfoTextBox = ObjectPool.Get(WaveInfoTextBox);
			_waveInfoTextBox.WakeUp(myTransform, new Vector3((Main.IsIphoneVersion ? 216 : 372) - offset + Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale, Main.IsIphoneVersion ? -542 : -675));
		}

		OnUpdateMissionTaskIndicator();
	}

	protected override void PostHibernate()
	{
		EventManager.UpdateMissionTaskIndicator -= OnUpdateMissionTaskIndicator;
		EventManager.onDestroyLoadedLevelTextBox -= OnDestroyLoadedLevelTextBox;
		EventManager.onMenuEndMission -= OnMissionEnd;
		EventManager.onMoneyChange -= UpdateMoney;
		EventManager.onTechChange -= UpdateTech;
		EventManager.GamePause -= OnGamePause;
		EventManager.GameUnpause -= OnGameUnpause;

		HibernateWaveBackground();

		if (_loadedLevelInfo != null)
		{
			_loadedLevelInfo.ReturnToPool();
			_loadedLevelInfo = null;
		}
	}

	public void HibernateWaveBackground()
	{
		//если затухаем не в начале игры
		if (MenuNextWave.Instance.gameObject.transform.position.y > -100499)
		{
			_menuNextWavePosition = MenuNextWave.Instance.gameObject.transform.position;
			MenuNextWave.Instance.gameObject.transform.position = new Vector3(_menuNextWavePosition.x, -100500, 0);
		}
		HibernateWaveBackgroundStaticElements();
	}

	private void HibernateWaveBackgroundStaticElements()
	{
		if (_bottomLinePixelImage != null)
		{
			_bottomLinePixelImage.ReturnToPool();
			_bottomLinePixelImage = null;
		}

		if (_waveInfoTextBox != null)
		{
			_waveInfoTextBox.ReturnToPool();
			_waveInfoTextBox = null;
		}
	}

	private void UpdateMoney(float deltaMoney)
	{
		_indicators[0].Value = GamePlay.Money;
		_indicators[0].Update();
	}

	private void UpdateTech(float deltaTech)
	{
		_indicators[1].Value = GamePlay.Tech;
		_indicators[1].Update();
	}

	private void ShowFrenzyBlock()
	{
		if (buttons[3] != null)
		{
			buttons[3].myTransform.position = ButtonPositions[3];
		}
	}

	private void HideFrenzyBlock()
	{
		if (buttons[3] != null)
		{
			buttons[3].myTransform.position = new Vector3(100500, 0, 0);
		}
	}

	private void OnGameUnpause()
	{
		if (GamePlay.State == GameState.Win || GamePlay.State == GameState.Loose)
		{
			return;
		}
		
		WakeUpWaveBackground();
		
		buttons[4].myTransform.position = new Vector3(100500, 0, 0);
		myGUI.HideAllPauseMenus();
		HidePauseLevelInfo();
	}

	private void OnGamePause()
	{
		if (GamePlay.State == GameState.Win || GamePlay.State == GameState.Loose)
		{
			return;
		}

		HideRestorationGateBox();
        HideRestorationPurchaseBox();

		HibernateWaveBackground();

		buttons[4].myTransform.position = ButtonPositions[4];
		ShowPauseLevelInfo();
	}

	private void OnUpdateMissionTaskIndicator()
	{
		if (GamePlay.IsScreenshotDelayTriggered)
		{
			return;
		}

		switch (GamePlay.VictoryTrigger.MissionTask)
		{
			case VictoryTrigger.VictoryTriggerTypes.AllUnitsKilled:
			{
				SetWavesInfo(UnitsWave.MaxWave, UnitsWave.CurrentWave <= 0 ? 1 : UnitsWave.CurrentWave);
				break;
			}
			case VictoryTrigger.VictoryTriggerTypes.EarnedMoney:
			{
				SetCollectedMoneyInfo();
				break;
			}
			case VictoryTrigger.VictoryTriggerTypes.EnemyBuildingsDestroyed:
			{
				SetEnemyBuildingHPInfo();
				break;
			}
			default:
			{
				ClearMissionTargets();
				break;
			}
		}
	}

	private void SetEnemyBuildingHPInfo()
	{
		if (_waveInfoTextBox == null)
		{
			return;
		}
		
		_waveInfoTextBox.TextBox.StringID = Const.StringIdEnemyFactoryInfo;
		_waveInfoTextBox.TextBox.TextParamList = new List<string>{MainDestroyableHP.HPPercentage.ToString(CultureInfo.InvariantCulture)};
		_waveInfoTextBox.TextBox.UpdateText();
	}

	private void SetCollectedMoneyInfo()
	{
		if (_waveInfoTextBox == null)
		{
			return;
		}
		
		_waveInfoTextBox.TextBox.StringID = Const.StringIdMoneyCollectedInfo;
		_waveInfoTextBox.TextBox.TextParamList = new List<string>{GamePlay.GameStatistics.missionStatistics.moneyDeposit.ToString(CultureInfo.InvariantCulture), GamePlay.VictoryTrigger.MoneyNeeded.ToString(CultureInfo.InvariantCulture)};
		_waveInfoTextBox.TextBox.UpdateText();
	}

	private void SetWavesInfo(int maxWaves, int currentWave)
	{
		if (_waveInfoTextBox == null)
		{
			return;
		}

		_waveInfoTextBox.TextBox.StringID = Const.StringIdWaveInfo;
		_waveInfoTextBox.TextBox.TextParamList = new List<string>{currentWave.ToString(CultureInfo.InvariantCulture), maxWaves.ToString(CultureInfo.InvariantCulture)};
		_waveInfoTextBox.TextBox.UpdateText();
	}

	private void ClearMissionTargets()
	{
		if (_waveInfoTextBox == null)
		{
			return;
		}
		
		_waveInfoTextBox.TextBox.StringID = -1;
		_waveInfoTextBox.TextBox.Text = string.Empty;
		_waveInfoTextBox.TextBox.UpdateText();
	}

	private void ShowPauseLevelInfo()
	{
        if (!myGUI.ShowRestoreGateBox)
        {
            if (!Main.IsIphoneVersion && LoadedLevelInfoPrefab != null && _loadedLevelInfo == null && !TutorialController.HelpScreenActive)
            {
                _loadedLevelInfo = ObjectPool.Get(LoadedLevelInfoPrefab);
                _loadedLevelInfo.WakeUp(myTransform, new Vector3(100500, 0, 0));
            }
        }
        else
        {
            if (RestorationInfoPrefab != null && _restorationInfo == null && !TutorialController.HelpScreenActive)
            {
                _restorationInfo = ObjectPool.Get(RestorationInfoPrefab);
                _restorationInfo.WakeUp(myTransform, new Vector3(100500, 0, 0));
                myGUI.ShowRestoreGateBox = false;
            }
        }
	}

	public void ShowRestorationGateBox()
	{
		if (RestorationInfoPrefab != null && _restorationInfo == null && !TutorialController.HelpScreenActive)
		{
			_restorationInfo = ObjectPool.Get(RestorationInfoPrefab);
			_restorationInfo.WakeUp(myTransform, new Vector3(100500, 0, 0));

			if (JumpingArrowPrefab != null && _jumpingArrow == null)
			{
				_jumpingArrow = ObjectPool.Get(JumpingArrowPrefab);
				_jumpingArrow.WakeUp(myTransform, JumpingArrowPosition + Vector3.right * Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale);
			}
		}
	}

	public void HideRestorationGateBox()
	{
		if (_restorationInfo != null)
		{
			_restorationInfo.ReturnToPool();
			_restorationInfo = null;
		}

		if (_jumpingArrow != null)
		{
			_jumpingArrow.ReturnToPool();
			_jumpingArrow = null;
		}
	}

    public void ShowRestorationPurchaseBox()
    {
        if (RestorationPurchaseBoxPrefab != null && _restorationPurchaseBox == null && !TutorialController.HelpScreenActive)
        {
            _restorationPurchaseBox = ObjectPool.Get(RestorationPurchaseBoxPrefab);
            _restorationPurchaseBox.WakeUp(myTransform, RestorationPurchaseBoxPosition);
        }
    }

    public void HideRestorationPurchaseBox()
    {
        if (_restorationPurchaseBox != null)
        {
            _restorationPurchaseBox.ReturnToPool();
            _restorationPurchaseBox = null;
        }
    }

	public void HidePauseLevelInfo()
	{
		if (_loadedLevelInfo != null)
		{
			_loadedLevelInfo.ReturnToPool();
			_loadedLevelInfo = null;
		}

		if (_restorationInfo != null)
		{
			_restorationInfo.ReturnToPool();
			_restorationInfo = null;
		}
	}

	public Vector3 PopupMessagePosition = Vector3.zero;

	public void ShowPopupMessage(int titleID, int messageID, float duration)
	{
		if (PopupMessagePrefab == null || _popupMessage != null)
		{
			return;
		}

		_popupMessage = ObjectPool.Get(PopupMessagePrefab);
		_popupMessage.WakeUp(PopupMessagePosition);
		_popupMessage.myGameObject.GetComponent<PopupMessage>().setMessage(titleID, messageID);

		_popupMessageTimestamp = Time.realtimeSinceStartup;
		_popupMessageDuration = duration;
	}

	public void ShowPopupStringMessage(string message, Vector3 position, Color color)
	{
		ShowPopupStringMessage(message, position, Vector3.zero, color);
	}

	public void ShowPopupStringMessage(string message, Vector3 position, Vector3 offset, Color color)
	{
		if (PopupStringPrefab == null)
		{
			return;
		}

		Container popupString = ObjectPool.Get(PopupStringPrefab);
		popupString.WakeUp();
		popupString.myGameObject.GetComponent<PopupString>().ShowMessage(message, position, offset, color);
	}
}
