using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

/// <summary>
/// The bullet: shown with its weapon's look, it returns to the "Obstacles" pool about one second
/// after the last Show.
/// </summary>
public class Zidan : MonoBehaviour
{
	// 按枪的类型排列的子弹图片
	public Sprite[] zidanSprites;
	float fShowTime = .0f;

	void Update() {
		fShowTime += Time.deltaTime;
		if(fShowTime > 1f){
			fShowTime = .0f;
			gameObject.SetActive(false);
			PoolManager.Pools["Obstacles"].Despawn(transform);
		}
	}

	public void Show(int gunType) {
		gameObject.SetActive(true);
		Image image = GetComponent<Image>();
		if(image != null && zidanSprites != null && gunType < zidanSprites.Length){
			image.sprite = zidanSprites[gunType];
		}
		fShowTime = .0f;
	}
}
