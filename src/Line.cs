/*
 * Draws the fishing line as a two-point LineRenderer and places the hook object at the lower
 * point. Player sets the depth through SetLength and the sideways target through DragToX. Update
 * then eases the upper point toward that target while in Drag, or pulls both points back to x = 0
 * in TakeBack. ChangeToWait resets x and hides both line and hook. Line type 3 also recolours the
 * line continuously.
 */
using UnityEngine;

public class Line : MonoBehaviour
{
	/// <summary>
	/// Index 0 is the upper end and index 1 is the hook end. Both points are written to the
	/// renderer after every change.
	/// </summary>
	Vector3[] linePoints = new Vector3[2];
	public LineRenderer lineRenderer;

	LineState lineState;
	
	float targetStartX = 0;
	float targetEndX = 0;
	public GameObject hook;

	Color lineColor = Color.black;
	Color targetColor = Color.black;
	bool isColorLine = false;

	float colorTime = 0;

	void Awake()
	{
		linePoints[0] = Vector3.zero;
		linePoints[1] = Vector3.zero;
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
		switch(lineState)
		{
		case LineState.Wait:
			break;
		case LineState.Drag:
			DragRun();
			break;
		case LineState.TakeBack:
			TakeBackRun();
			break;
		}

		if(isColorLine)
		{
			colorTime += Time.deltaTime;
			// A new random target colour is picked about once a second, and the line moves 10% of
			// the way toward it each frame.
			if(colorTime > 1)
			{
				colorTime = 0;
				RandomLineColor();
			}
			lineColor = Color.Lerp(lineColor,targetColor,0.1f);
			SetColor();
		}
	}


	void DragRun()
	{
		// Each frame closes a 3·deltaTime fraction of the gap, which is about 5% at 60 fps, so the
		// upper end trails the hook smoothly.
		targetStartX = Mathf.Lerp(targetStartX, targetEndX, 3*Time.deltaTime);
		SetStartX(targetStartX);
	}

	public void TakeBackRun()
	{
		// Both ends drift toward x = 0 by a 0.4·deltaTime fraction of their distance per frame.
		targetEndX = Mathf.Lerp(targetEndX, 0, 0.4f*Time.deltaTime);
		targetStartX = Mathf.Lerp(targetStartX, 0, 0.4f*Time.deltaTime);
		SetStartX(targetStartX);
		SetEndX(targetEndX);
	}

	public void ChangeToTackBack()
	{
		lineState = LineState.TakeBack;
	}

	public void ChangeToDrag()
	{
		lineState = LineState.Drag;
		gameObject.SetActive(true);
		hook.SetActive(true);
	}

	public void ChangeToWait()
	{
		lineState = LineState.Wait;
		// Only x is reset here; y keeps its value until the next SetLength.
		linePoints[0].x = 0;
		linePoints[1].x = 0;
		targetStartX = 0;
		targetEndX = 0;
		gameObject.SetActive(false);
		hook.SetActive(false);
	}

	public LineState GetLineState()
	{
		return lineState;
	}

	public void DragToX(float x)
	{
		targetEndX = x;
		SetEndX(targetEndX);
	}

	public void SetStartX(float x)
	{
		linePoints[0].x = x;
		lineRenderer.SetPositions(linePoints);
	}

	public void SetEndX(float x)
	{
		linePoints[1].x = x;
		lineRenderer.SetPositions(linePoints);

		// This equals transform.position.y + linePoints[1].y, which places the hook length units
		// below the line's origin.
		float dis = transform.position.y - (0 - linePoints[1].y);
		hook.transform.position = new Vector3(linePoints[1].x, dis, 0);
	}

	public void SetLength(float length)
	{
		// The upper point stays at 0 until length exceeds 1000, then stays 1000 above the hook.
		// For example, length 400 gives 0 and length 3000 gives -2000.
		linePoints[0].y = Mathf.Min(-length + 1000, 0);
		linePoints[1].y = -length;
		lineRenderer.SetPositions(linePoints);
		float dis = transform.position.y - (0 - linePoints[1].y);
		hook.transform.position = new Vector3(linePoints[1].x, dis,0);
	}

	public void RandomLineColor()
	{
		targetColor = new Color(Random.Range(0.1f, 0.9f),Random.Range(0.1f, 0.9f),Random.Range(0.1f, 0.9f));
	}

	public void SetColor()
	{
		lineRenderer.material.SetColor("_Color",lineColor);
	}

	public void SetLineType(int type)
	{
		// Types 0 to 2 are fixed colours with cycling turned off, and any other value leaves the
		// colour unchanged.
		switch(type)
		{
		case 0:
			isColorLine = false;
			lineColor = Color.black;
			SetColor();
			break;
		case 1:
			isColorLine = false;
			lineColor = new Color(0xF4 / 255f, 0x2D / 255f, 0x83 / 255f);
			SetColor();
			break;
		case 2:
			isColorLine = false;
			lineColor = new Color(0x9D / 255f, 0x13 / 255f, 0xDA / 255f);
			SetColor();
			break;
		case 3:
			isColorLine = true;

			// The current lineColor is applied first, then a random target is chosen for Update to
			// fade toward.
			RandomLineColor();
			SetColor();
			RandomLineColor();
			colorTime = 0;
			break;
		}
	}
}
