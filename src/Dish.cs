/*
 * Shows a plate of the food chosen earlier, which the player drags to the pet chosen earlier.
 * Awake picks the pet from the "pet" preference and collects the plate's renderers. Init then
 * fills each food slot with the main, side or seasoning sprite whose name matches the saved
 * choice. While the plate is dragged it is clamped to a box, and the pet opens its mouth over the
 * face area. Releasing it there hides the food, feeds the pet with a random taste result and
 * notifies GameController004; afterwards dishes is null, which turns off all further input.
 */
using UnityEngine;

public class Dish : MonoBehaviour {
  private GameObject customer;
  //一共是两个宠物狗，也就是说服装数量应该是四　
  //遇到问题，老板死宠物狗，但是GameController可以引用公有的宠物狗。懂了
  //但是使用ＶＡＲ的时候是不行的
  public GameObject pigMeng;
  public GameObject pigMei;
  private PetEat pet;
  //用来显示触摸提示
  public GameObject tip;
  private SpriteRenderer[] dishes;
  public Sprite[] mainFood;
  public Sprite[] assistFood;
  public Sprite[] seasonFood;
  //区域天检测
  public float Ymax = 2f;
  public float Ymin = -3.75f;
  public float Xmin = -2.5f;
  public float Xmax = 3.5f;

  void Awake () {
    // The result includes this object's own renderer, which is why Init and OnMouseUp skip it.
    dishes = transform.GetComponentsInChildren<SpriteRenderer>();

    var petIndex = PlayerPrefs.GetInt("pet");
    // A missing key gives 0 from PlayerPrefs, so pigMeng is the default; any other value picks
    // pigMei.
    if(petIndex == 0)
    {
      customer = pigMeng;
    }
    else{
      customer = pigMei;
    }
    pet = customer.GetComponent<PetEat>();
  }
	void Start () {
    customer.SetActive(true);
    Init();
	}
  void Init()
  {
    //根据选择食物的类型来初始化食物的显示
    var mainName = PlayerPrefs.GetString("mainfood");
    var assistName = PlayerPrefs.GetString("assistfood");
    var seasonName = PlayerPrefs.GetString("seasoner");
    Sprite main = null;
    Sprite assist = null;
    Sprite season = null;
    // If no name matches, the sprite stays null and those slots show nothing; if several match,
    // the last one wins.
    foreach (var item in mainFood)
    {
      if(item.name == mainName)
      {
        main = item;
      }
    }
    foreach (var item in assistFood)
    {
      if(item.name == assistName)
      {
        assist = item;
      }
    }
    foreach (var item in seasonFood)
    {
      if(item.name == seasonName)
      {
        season = item;
      }
    }
    foreach (var item in dishes)
    {
      if(item.gameObject == this.gameObject || item.name =="shui")
      {
        continue;
      }
      else{
        // Range(1,10) gives 1 to 9: values 7 to 9 choose the main food, 4 to 6 the side food and 1
        // to 3 the seasoning, a third each.
        var index = Random.Range(1,10);
        if( index >= 7 )
        {
          item.sprite = main;
        }
        if( index >= 4 && index < 7 )
        {
          item.sprite = assist;
        }
        if(index < 4 )
        {
          item.sprite = season;
        }
      }
    }
  }
  void OnMouseDown()
  {
    if(dishes == null)
      return;
    
    tip.SetActive(false);
    GetComponent<AudioSource>().Play();
  }
  void OnMouseDrag()
  {
     if(dishes == null)
      return;
    //限制食物位置
    Vector3 platePos ;
    var pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    pos = LimitPos(pos);
    transform.position = new Vector3( pos.x,pos.y , 1);  
    platePos = transform.position;
    // The face area is x between -0.6 and 2 and y between -2 and 0. OnMouseUp uses the same test,
    // so an open mouth marks where a release will feed the pet.
    if(platePos.x<2 & platePos.x>-0.6 && platePos.y > -2 && platePos.y < 0)
    {
      pet.OpenMouth(true);
    }
    else{
      pet.OpenMouth(false);
    }
  }
  /// <summary>
  /// Clamps a point into the Xmin..Xmax and Ymin..Ymax box and fixes z at 1; with the defaults, (5,
  /// 0) becomes (3.5, 0).
  /// </summary>
  Vector3 LimitPos(Vector3 pos)
  {
    Vector3 newPos ;
    if( pos.x>Xmin && pos.x < Xmax)
    {
      newPos.x = pos.x;
    }
    else if(pos.x < Xmin)
    {
      newPos.x =Xmin ;
    }
    else{
      newPos.x =Xmax;
    }

    if(pos.y>Ymin && pos.y < Ymax)
    {
      newPos.y = pos.y ;
    }
    else if(pos.y < Ymin)
    {
      newPos.y = Ymin ;
    }
    else{
      newPos.y = Ymax;
    }
    newPos.z = 1;
    return newPos;
  }
  void OnMouseUp()
  {
    if(dishes == null)
      return;
    
   Vector3 platePos = transform.position;
    if(platePos.x<2 & platePos.x>-0.6 && platePos.y > -2 && platePos.y < 0)
    {//碰到了宠物的脸，脸周围修改一下
      //隐藏起来
      foreach (var item in dishes)
      {
        if(item.gameObject == this.gameObject)
        {
          continue;
        }
        if(item.gameObject != this.gameObject)
        {
          item.gameObject.SetActive(false);
        }
      }
      // Every mouse handler returns early once dishes is null, so the plate can feed the pet only
      // once.
      dishes = null;
      //这里宠物吃
      pet.OpenMouth(false);
      pet.EatFood();
      //判定食物好不好吃
      int roll = Random.Range(1,11);
      if(roll> 3)
      {
        pet.Taste(true);
      }
      else{
        pet.Taste(false);
      }
      //更新雪碧狗的食物显示问题
      GameController004.instance.OnEat();
    }

  }

  

  
}
