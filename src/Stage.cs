/*
 * Colours a newly built stage with the palette's bar colour and, during kGame, scrolls it down by
 * GameManager's speed every frame.
 */
using UnityEngine;
using PelbeLor;

public class Stage : MonoBehaviour
{
	const string m_kStageGoalLinePath = "Stage/GoalLine";

	public void SetStage(Color color)
	{
		// The goal line is created as a child of this stage's FinishLine object and given the bar
		// colour.
		GameObject goalLine = Instantiate(Resources.Load<GameObject>(m_kStageGoalLinePath), transform.Find("FinishLine"));
		goalLine.GetComponent<SpriteRenderer>().color = color;

		// Searches every GameObject in the scene by name, so any match is recoloured; New Text
		// objects are also hidden and set to read CLEARED.
		GameObject[] objects = FindObjectsOfType<GameObject>();

		foreach (var item in objects) {
			if ( item.name.Equals("Block1")) {
				item.GetComponent<SpriteRenderer> ().color = color;
			}

			if ( item.name.Equals("box")) {
				item.GetComponent<SpriteRenderer> ().color = color;
			}

			if ( item.name.Equals("New Text")) {
				item.SetActive(false);
				item.GetComponent<TextMesh> ().color = color;
				item.GetComponent<TextMesh>().text = "CLEARED";
			}

			if ( item.name.Equals("LbTutorial")) {
				item.GetComponent<TextMesh>().color = color;
			}
		}
	}

	void Update()
	{
		if(GameManager.Instance.GetState() != GameManager.State.kGame)
		{
			return;
		}

		Vector3 pos = transform.position;
		// The step is per frame, not scaled by deltaTime, and is 0 while the stop flag is held.
		pos.y -= GameManager.Instance.GetSpeed();
		transform.position = pos;
	}
}
