/*
 * Runs one cast of the line per Throw and is advanced each frame by GamePlay through Run. Throw
 * sets depth limits and accelerations and waits 0.5 s, then the camera slides down to y = -300.
 * LineRun then lowers the hook with an accelerate-then-brake profile, turns it upward, lets touch
 * drags steer it, hooks fish while it rises and reels it to zero. Caught resets the line, shows
 * the main menu and flies the catch into a row. canThrow blocks a new cast until then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour
{
	public Animator playerAnimator;
	public Line line;

	public Camera mainCamera;

	float maxLength = 10000;
	float startSpeed = 1200;

	float a3 = 200;
	float lineSpeed = 0;

	public Color startColor;
	public Color endColor;

	bool lineRun = false;
	int lineDir = 0;//1:down,-1:up
	float length = 0;
	float targetX = 0;

	bool cameraMovingDown = false;
	bool cameraMovingUp = false;

	List<Fish> beCaughtFishes = new List<Fish>();

	public GameObject hook1;
	public GameObject hook2;
	public GameObject hook3;
	public GameObject hook4;

	float a1 = 0;
	float a2 = 0;
	float h1 = 0;

	public GameObject hook;
	bool canThrow = true;

	int lengthLevel = 0;
	int strengthLevel = 0;

	bool isTouched = false;

	void Awake()
	{
		// Restores the saved line colour and hook choice on load.
		Idle();

		UpdateLineColor();
		UpdateHook();
	}

	public void UpdateLineColor()
	{
		line.SetLineType(UserData.GetLineType());
	}

	public void UpdateHook()
	{
		ChangeHook(UserData.GetHookType());
	}

	void Start ()
	{
	}

	void Update ()
	{
	}

	public Vector3 GetHookPosition()
	{
		return hook.transform.position;
	}
	
	public void Run()
	{
		// On the way down, the cast turns upward at a fixed 600 once braking has almost stopped
		// the line, or once length passes maxLength.
		if(lineRun == true && lineDir == 1 && lineSpeed < 1)
		{
			lineDir = -1;
			lineSpeed = 600;
		}

		if(length > maxLength && lineRun == true)
		{
			lineDir = -1;
			lineSpeed = 600;
		}
		// Camera slides take priority, so the line does not move while the camera is moving.
		if(cameraMovingDown == true)
			CameraMoveDown();
		else if(cameraMovingUp == true)
			CameraMoveUp();
		else if(lineRun == true)
			LineRun();
	}

	public void CameraMoveDown()
	{
		mainCamera.transform.position = mainCamera.transform.position + Vector3.down * startSpeed *  Time.deltaTime;
		if(mainCamera.transform.position.y <= -300)
		{
			cameraMovingDown = false;
			lineRun = true;
			lineDir = 1;
			targetX = 0;
			line.ChangeToDrag();
		}
	}

	public void CameraMoveUp()
	{
		mainCamera.transform.position = mainCamera.transform.position + Vector3.up * lineSpeed *  Time.deltaTime;
		if(mainCamera.transform.position.y >= 0)
		{
			mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, 0, mainCamera.transform.position.z);
			cameraMovingUp = false;
		}
	}

	public void LineRun()
	{
		if(lineDir == 1)
		{
			// On the way down, speed rises by a1 until h1 is reached and then brakes by a2.
			// CalcAcce sizes these so the line stops near maxLength.
			if(length < h1)
			{
				lineSpeed = lineSpeed + a1 * Time.deltaTime;
			}
			else
			{
				lineSpeed = lineSpeed - a2 * Time.deltaTime;
			}
		}
		else if(lineDir == -1 && line.GetLineState() == LineState.TakeBack)
		{
			// Rising in the Drag state keeps the constant 600; only TakeBack adds a3 per second.
			lineSpeed = lineSpeed + a3 * Time.deltaTime;
		}
		
		length = length + lineDir * lineSpeed * Time.deltaTime;
		if(length < 0)
			length = 0;
		line.SetLength(length);
		// Color.Lerp clamps its factor, so the colour holds at endColor beyond seaDepth.
		mainCamera.backgroundColor = Color.Lerp(startColor,endColor,length / GlobalValues.seaDepth);
		
		// Length reaches exactly 0 only through the clamp above, which ends the cast.
		if(length == 0)
		{
			cameraMovingUp = true;
			lineRun = false;
			Caught();
		}
		
		float cameraX = 0;
		float cameraY = line.transform.position.y - length;
		float cameraZ = mainCamera.transform.position.z;
		// The camera tracks the hook, 40 units below it and centred at x = 0.
		mainCamera.transform.position = new Vector3(cameraX,cameraY - 40,cameraZ);
		
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				if(isTouched == false)
				{
					isTouched = true;
					if(GameWindow.Instance != null)
					{
						GameWindow.Instance.isTouched = true;
						GameWindow.Instance.HideTip();
					}
				}
				// Converts touch pixels to a 1280-wide reference. For example, a 10 px move on a
				// 640 px screen adds 20, and the result is kept within ±320.
				float deltaX = Input.GetTouch(0).deltaPosition.x / Screen.width * 1280f;
				targetX = targetX + deltaX;
				targetX = Mathf.Clamp(targetX, -320, 320);

				if(line.GetLineState() == LineState.Drag)
				{
					line.DragToX(targetX);
				}
			}
		}
		if(lineDir == -1)
		{
			if(line.GetLineState() == LineState.Drag)
			{
				// Fish are hooked only while the line rises and before TakeBack starts.
				Fish fish = GamePlay.Instance.fishMgr.CheckHook(GetHookPosition());
				if(fish != null)
				{
					beCaughtFishes.Add(fish);

					TextEffect txt = GamePlay.Instance.GetTextEffectPool().GetOne();
					txt.PlayInPosition(fish.transform.position + Vector3.up * 60 + Vector3.back, fish.price, fish.isGold);

					float angle = Mathf.PI * 2 / 3;
					//draw by angle
					for(int i = 0; i < beCaughtFishes.Count; ++i)
					{
						beCaughtFishes[i].transform.parent = hook.transform;

						// Fans the catch over 120°. Because n / 2 is integer division, 3 fish get
						// -40°, 0° and 40°. The small z steps keep their draw order stable.
						float fishAngle = (i - beCaughtFishes.Count / 2) / (float)beCaughtFishes.Count * angle;
						beCaughtFishes[i].transform.localPosition = new Vector3(0,0, -3 + i * -0.01f);
						beCaughtFishes[i].ResetDir();
						beCaughtFishes[i].transform.localEulerAngles = new Vector3(0,0, fishAngle * Mathf.Rad2Deg);
					}
					GameWindow.ShowFishCount(beCaughtFishes.Count, strengthLevel);
					// The strength level acts as the catch limit, and reaching it starts the
					// take-back. A level of 0 ends the catch on the first fish.
					if(beCaughtFishes.Count >= strengthLevel)
					{
						line.ChangeToTackBack();
					}
				}
			}
			else if(line.GetLineState() == LineState.TakeBack)
			{
				// During take-back, each frame moves speed halfway toward maxLength / 2, for
				// example toward 4000 for an 8000 cast.
				lineSpeed = Mathf.Lerp(lineSpeed, maxLength / 2, 0.5f);
			}
		}
	}
	
	public void Idle()
	{
		playerAnimator.speed = 0.5f;
		playerAnimator.Play("idle");
	}
	
	public void Caught()
	{
		line.ChangeToWait();
		playerAnimator.speed = 0.8f;
		playerAnimator.Play("caught");
		canThrow = true;

		// The coroutine is started by name, so renaming it breaks this call without a compile
		// error.
		StartCoroutine("ShowMainMenuWindow");
		SoundMgr.Instance.PlayFishOutSound();
	}

	IEnumerator ShowMainMenuWindow()
	{
		yield return new WaitForSeconds(0.2f);
		MainMenuWindow.Show(false);
		yield return new WaitForEndOfFrame();

		List<FishData> fishesData = new List<FishData>();
		for(int i = 0; i < beCaughtFishes.Count; ++i)
		{
			beCaughtFishes[i].transform.parent = null;
			// Lays the fish in a row at y = 360. For example, 4 fish get x = -150, -75, 0 and 75.
			Vector3 targetPosition = new Vector3((i - beCaughtFishes.Count / 2) * 300 / (float)beCaughtFishes.Count,360,-3);
			beCaughtFishes[i].FlyTo(targetPosition);
			FishData fd = new FishData();
			fd.gold = beCaughtFishes[i].isGold;
			fd.price = beCaughtFishes[i].price;
			fd.type = beCaughtFishes[i].fishType;
			fishesData.Add(fd);
		}

		MainMenuWindow.Instance.ShowAddMoney(fishesData);
	}

	public void Throw()
	{
		if(canThrow)
		{
			canThrow = false;
			beCaughtFishes.Clear();
			lengthLevel = UserData.GetLengthLevel();
			strengthLevel = UserData.GetStrengthLevel();

			// The length level sets depth in thousands, capped at level 100. For example, level 8
			// gives 8000.
			maxLength = Mathf.Min(lengthLevel, 100) * 1000;
			playerAnimator.speed = 0.6f;
			playerAnimator.Play("throw");
			
			lineSpeed = 1200;
			CalcAcce();
			StartCoroutine("LetCameraDown");
			
			GamePlay.Instance.ResetAllFish();

			isTouched = false;
		}
	}

	public IEnumerator LetCameraDown()
	{
		yield return new WaitForSeconds(0.5f);
		cameraMovingDown = true;
	}

	public void CalcAcce()
	{
		float speedUpTime = 3;
		float stopTime = 1; // seconds to stop
		if(maxLength <= 10000 + 3000)
		{
			speedUpTime = 2.5f;
			stopTime = 0.5f;
		}
		// Solves for a1 so that accelerating from startSpeed for speedUpTime, then braking
		// linearly to 0 over stopTime, covers exactly maxLength. h1 is the depth where braking
		// begins. For 8000, a1 ≈ 1253.3, a2 ≈ 8666.7 and h1 ≈ 6916.7, which leaves 1083.3 for
		// braking.
		a1 = (2 * maxLength - 2 * speedUpTime * startSpeed - stopTime * startSpeed) / (speedUpTime * speedUpTime + speedUpTime * stopTime);
		a2 = (startSpeed + a1 * speedUpTime) / stopTime;
		h1 = startSpeed * speedUpTime + 0.5f * a1 * speedUpTime * speedUpTime;
	}
	
	/// <summary>
	/// Shows one of the four hook models; an index outside 0 to 3 leaves all of them hidden.
	/// </summary>
	public void ChangeHook(int index)
	{
		hook1.SetActive(false);
		hook2.SetActive(false);
		hook3.SetActive(false);
		hook4.SetActive(false);
		
		switch(index)
		{
		case 0:
			hook1.SetActive(true);
			break;
		case 1:
			hook2.SetActive(true);
			break;
		case 2:
			hook3.SetActive(true);
			break;
		case 3:
			hook4.SetActive(true);
			break;
		}
	}
}
