/*
 * Shows a money amount in a label. When asked, it counts the shown figure up or down to a new
 * value over about half a second instead of jumping.
 */
using UnityEngine;
using System;

public class MoneyBehaviour : MonoBehaviour
{
	public UILabel moneyLabel;

	int showMoney = 0;
	int realMoney = 0;
	int speed = 0;
	bool run = false;

	void Start ()
	{
		
	}
	
	void Update ()
	{
		if(run == true)
		{
			// The step is truncated to an int and held to at least 1, so small gaps still close.
			// Any overshoot snaps to realMoney and stops the count.
			int step = (int)(speed * Time.deltaTime);
			step = Mathf.Clamp(step, 1, 1000000);
			if(showMoney < realMoney)
			{
				showMoney += step;
				if(showMoney >= realMoney)
				{
					showMoney = realMoney;
					run = false;
				}
			}
			else if(showMoney > realMoney)
			{
				showMoney -= step;
				if(showMoney <= realMoney)
				{
					showMoney = realMoney;
					run = false;
				}
			}
			SetMoneyValue(showMoney);
		}
	}

	public void ChangeTo(int money, bool direct)
	{
		if(direct == true)
		{
			realMoney = money;
			showMoney = money;
			run = false;
			speed = 0;
			SetMoneyValue(money);
		}
		else
		{
			realMoney = money;
			// Speed is twice the gap per second. For example, going from 0 to 1000 gives 2000/s,
			// about 33 per frame at 60 fps, which finishes in roughly 0.5 s.
			speed = Mathf.Abs(realMoney - showMoney) * 2;
			run = true;
		}
	}

	void SetMoneyValue(int value)
	{
		// N0 adds the current culture's group separators with no decimals. For example, 1234567
		// shows as $1,234,567 under an English culture.
		moneyLabel.text = "$"+String.Format("{0:N0}",value);
	}
}
