/*
 * Drives a cutting board through a series of taps. The first tap hides the tip, turns the collider
 * off, replays the move tween tagged "move" and doubles the board's scale. Each of the next three
 * taps turns one child piece into a physics body, pushes it away with a random force and reports
 * it to GameController003. When the move tween completes, AddCollider turns the collider back on
 * and shows the tip again, so taps made while the board is moving are ignored. After the third
 * cut, a coroutine waits two seconds and shows the next button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
public class CuttingBoard : MonoBehaviour {
	/// <summary>
	/// 男生切片
	/// </summary>
	public Sprite slice1;
	/// <summary>
	/// 女生切片
	/// </summary>
	public Sprite slice2;
	/// <summary>
	/// 切片
	/// </summary>
	public Sprite slice3;
	SpriteRenderer dish;
  [HideInInspector]
  public int touchStep;
  /// <summary>
  /// 砧板当前大小
  /// </summary>
  public Vector3 current = Vector3.zero;
  /// <summary>
  /// 砧板最终大小
  /// </summary>
  public Vector3 target = Vector3.zero;

  DOTweenAnimation[] tweens;
  void Start () {
    current = transform.localScale;
    // The target is twice the starting scale, so (1,1,1) becomes (2,2,2); DOScale reaches it over
    // one second on the first tap.
    target = new Vector3 (2 * current.x, 2 * current.y, 2 * current.z);
    //添加砧板移动结束回调,解决移动时被点击
    tweens = GetComponents<DOTweenAnimation>();
    foreach (var item in tweens)
    {
        if (item.animationType == DOTweenAnimationType.Move)
        {
          // Tagging the tween lets OnMouseDown replay it by id through DOPlayById.
          item.tween.id = "move";
          item.onComplete.AddListener(AddCollider);
        }
    }
  }

  void AddCollider()
  {
    gameObject.GetComponent<BoxCollider2D>().enabled = true;
    GameController003._instance.tip.SetActive(true);
  }
  /// <summary>
  /// 切割食物
  /// </summary>
  void OnMouseDown () {
    // touchStep counts taps: 0 moves and grows the board, and 1 to 3 each cut one piece. It ends
    // at 4, after which every tap returns here.
    if (touchStep > 3) {
      return;
    }
    
    if (touchStep == 0) {
      GameController003._instance.tip.SetActive(false);
      //第一次点击移动砧板
      GetComponent<BoxCollider2D>().enabled = false;
      GetComponent<DOTweenAnimation>().DORewind();
      GetComponent<DOTweenAnimation>().DOPlayById("move");
      touchStep++;
      
      GameController003._instance.OnSelectFood(gameObject);
      transform.DOScale(target,1f);
      
      return;
    }
    //砧板变大之后
    switch(touchStep)
    {
      
      case 1://第一次切
        // Each step picks a different child and shows a new sprite on it, so the cut pieces leave
        // one at a time.
        dish = transform.Find("dish4").GetComponent<SpriteRenderer>();
        dish.sprite = slice1;//改变切片数量
        break;
      case 2:
        dish = transform.Find("dish3").GetComponent<SpriteRenderer>();
        dish.sprite = slice2;//改变切片数量
        break;
      case 3:
        dish = transform.Find("dish2").GetComponent<SpriteRenderer>();
        dish.sprite = slice3;//改变切片数量
        break;
    
    } 
      GameController003._instance.tip.SetActive(false);

      dish.gameObject.AddComponent<Rigidbody2D>();
      dish.gameObject.AddComponent<BoxCollider2D>();
    
      // With zero gravity the piece only drifts along the pushed direction, and drag 1 and
      // angularDrag 1 slow it to a stop.
      dish.gameObject.GetComponent<Rigidbody2D>().gravityScale=0;//换地方，附加力时相加～～～
      // The integer Range excludes its maximum, so x is 15 to 29 and y is -8 to 15; pieces always
      // go right, with some up or down spread.
      int x = Random.Range( 15 ,30);
      int y = Random.Range(-8,16);
      dish.gameObject.GetComponent<Rigidbody2D>().AddForce( new Vector2(x, y) );
      dish.gameObject.GetComponent<Rigidbody2D>().drag = 1;
      dish.gameObject.GetComponent<Rigidbody2D>().angularDrag = 1;
      // Only the third cut (touchStep 3) schedules the next button.
      if(touchStep == 3)
      {
        StartCoroutine("TakeMe");
      }
      GameController003._instance.OnCut(dish.transform);  
      
      touchStep++;
    
  }
  IEnumerator TakeMe()
  {
    yield return new WaitForSeconds(2);
    GameController003._instance.ShowNextBtn();
  }
	
}
