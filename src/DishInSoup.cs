/*
 * Lets a single tap play this object's move tween, after which its pieces fall into the pot. Start
 * gives every child body dishSprite and hooks OnComplete to the Move tween. OnComplete asks
 * GameController006 to check the food, then pushes each piece with a random force and detaches it
 * before rewinding the tween.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine.SceneManagement;
public class DishInSoup : MonoBehaviour {
//放进水里让其显示放大效果
	DOTweenAnimation[] tweens;
	bool moved;//只允许点击一次，不然等A的动画执行完会销毁，有问题
	Rigidbody2D[] dishes;
	public Sprite dishSprite;

	void Start()
	{
		dishes = transform.GetComponentsInChildren<Rigidbody2D>();
		foreach (var item in dishes)
		{
			item.GetComponent<SpriteRenderer>().sprite = dishSprite;
		}
		 //添加移动结束回调,解决移动时被点击 
        tweens = GetComponents<DOTweenAnimation>();
        foreach (var item in tweens)
        {
            if (item.animationType == DOTweenAnimationType.Move)
            {
            item.tween.id = "move";
            item.onComplete.AddListener(OnComplete);
            }
        }
	}

	void OnComplete()
	{
		GameController006._instance.CheckFood();
		//放入锅中
		foreach (var item in dishes)
		{
			// x is -10 to 20 and y is -30 to -5, so every push points downward.
			float x = Random.Range(-10f,20f);
      		float y = Random.Range(-5f,-30f);
      		item.AddForce( new Vector2(x, y) );
      		item.transform.rotation = Quaternion.Euler(Vector3.zero);
      		item.GetComponent<BoxCollider2D>().isTrigger = false;
      		// Unparenting leaves the pieces where they are when the tween is rewound.
      		item.transform.parent = null;
		}
        
        GetComponent<DOTweenAnimation>().DORewind();
	}

 void OnMouseDown()
  {
    //移动完之后再点击不可以移动
		if (moved) {
			return;
		}
		// The flag is set before play starts, so later taps cannot restart the tween.
		moved = true;
		GetComponent<DOTweenAnimation>().DORewind();
		GetComponent<DOTweenAnimation>().DOPlay();
  }
}
