/*
 * Sets a health bar's fill by scaling its width, and spawns a colored marker over the span between
 * the old and new fill so the change stays visible. Start shows the level read from the Character
 * on the parent.
 */
using UnityEngine;
using UnityEngine.UI;
using MovementEffects;
using MoreMountains.Tools;

public class ProgressBar : MonoBehaviour {
	
	public RectTransform ForegroundBar;
	public Transform ForegoundLevel;
	public GameObject bonus;
	public string PlayerID;
	public Text LevelText;
	protected float _newPercent;
	protected Vector3 _newLocalScale = Vector3.one;
	public Color colorDelay;
	private GameObject _go;

	void Start () {
		Setlevel(transform.parent.GetComponent<Character>().Data.EnemyLevel);
	}

	public void Setlevel(int level)
	{
		LevelText.text = level + string.Empty;
	}

	public void UpdateBar(float currentValue,float minValue,float maxValue,bool check = true)
	{
		// Maps the value into 0..1 and floors it at 0, so a value of 30 in the range 0..120 gives
		// an x scale of 0.25.
		_newPercent = MMMaths.Remap(currentValue, minValue, maxValue, 0f, 1f);
		if(_newPercent <= 0)
		{
			_newPercent = 0;
		}
		_newLocalScale.x = _newPercent;
		
		// With check, the marker is sized before the bar is scaled: a width of 200 going from 0.8
		// to 0.5 gives old 160 and newWidth 100, so a left-pivoted marker sits at x 100 and spans 60.
		if(check) {
			var old = ForegroundBar.rect.width * ForegroundBar.transform.localScale.x;
			var newWidth = ForegroundBar.rect.width * _newLocalScale.x;
			_go = Instantiate(bonus, new Vector3(newWidth, ForegroundBar.anchoredPosition.y, ForegroundBar.transform.position.z), Quaternion.identity);
			_go.GetComponent<Image>().color = colorDelay;
			// Parenting with worldPositionStays false keeps the spawn vector as the marker's local
			// position beside the bar.
			_go.transform.SetParent(ForegroundBar.transform.parent,false);
			_go.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
			_go.GetComponent<RectTransform>().sizeDelta = new Vector2(old - newWidth, ForegroundBar.rect.height);

			ForegroundBar.transform.localScale = _newLocalScale;
		}
		else
		{
			// Otherwise the bar is scaled first, and a right-pivoted marker ends at the new fill
			// edge, covering the gained width newWidth minus old.
			var old = ForegroundBar.rect.width * ForegroundBar.transform.localScale.x;
			ForegroundBar.transform.localScale = _newLocalScale;
			var newWidth = ForegroundBar.rect.width * _newLocalScale.x;
			_go = Instantiate(bonus,new Vector3(ForegroundBar.rect.width * ForegroundBar.transform.localScale.x,ForegroundBar.anchoredPosition.y,ForegroundBar.transform.position.z),Quaternion.identity);
			_go.GetComponent<Image>().color = colorDelay;
			_go.transform.SetParent(ForegroundBar.transform.parent,false);
			_go.GetComponent<RectTransform>().pivot = new Vector2(1f, 0.5f);

			_go.GetComponent<RectTransform>().sizeDelta = new Vector2( newWidth - old, ForegroundBar.rect.height);

		}

	}
}
