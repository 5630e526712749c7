/*
 * Drives one fish through three states chosen in Update: Freedom swims sideways and turns back
 * past x = ±300, BeCaught wobbles in place, and Fly leaves the motion to DOTween. SetValue and
 * SetDepth set its look and spawn point, and BeCaught and BeRelease switch between the swimming
 * and hooked poses. FlyTo plays the collect animation, which ends by deactivating the object.
 * BeRelease kills tweens on the transform and restores scale and rotation so a fish that has flown
 * can be reused.
 */
using UnityEngine;
using DG.Tweening;

public class Fish : MonoBehaviour {
    public SpriteRenderer fishSprite;
    public SpriteRenderer shiny;

    public float moveSpeed = 200;

    //鱼的状态
    private FishState fishState = FishState.Freedom;

    //鱼的运动方向
    private int dir = 1;
    //鱼的类型
    public int fishType = 0;
    //是否是金色
    public bool isGold = false;


    //鱼的金额
    public int price;

    //鱼的旋转角度
    private float rotation = 0f;
    private float rotSpeed = 40;
    private float maxRotAngle = 60;
    private int rotDir;

    private Sequence seq1;
    private Sequence seq2;
    private Tweener t3;

    private Tweener t4;
    private Tweener t5;


    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        switch (fishState) {
            case FishState.Freedom:
                Move();
                break;
            case FishState.BeCaught:
                Struggle();
                break;
            case FishState.Fly:
                break;
        }
    }

    /// <summary>
    /// 初始化鱼
    /// </summary>
    /// <param name="type"></param>
    /// <param name="gold"></param>
    /// <param name="price"></param>
    public void SetValue(int type, bool gold, int price) {
        this.fishType = type;
        this.isGold = gold;
        this.price = price;

        fishSprite.sprite = GamePlay.Instance.GetSpriteByName(GlobalValues.GetFishSpriteNameByType(this.fishType, isGold));

        if (gold) {
            // Scales the glow so it covers the fish in both sprite-unit dimensions: ratio is the
            // larger of fish/glow width and fish/glow height. A 2x2 glow on a 4x1 fish gives rw
            // 0.5, rh 2 and ratio 2, so the glow becomes 4x4.
            float pw = shiny.sprite.textureRect.size.x / shiny.sprite.pixelsPerUnit;
            float ph = shiny.sprite.textureRect.size.y / shiny.sprite.pixelsPerUnit;

            float fw = fishSprite.sprite.textureRect.size.x / fishSprite.sprite.pixelsPerUnit;
            float fh = fishSprite.sprite.textureRect.size.y / fishSprite.sprite.pixelsPerUnit;

            float rw = pw / fw;
            float rh = ph / fh;
            float ratio = 1.0f / Mathf.Min(rw, rh);

            shiny.transform.localScale = Vector3.one * ratio;
            shiny.gameObject.SetActive(true);
        }
        else {
            shiny.gameObject.SetActive(false);
        }
    }

    public void SetDepth(float depth) {
        Vector3 pos = Vector3.zero;
        pos.z = -3;
        pos.y = -depth;
        pos.x = UnityEngine.Random.Range(-300f, 300f);

        this.transform.localPosition = pos;

        // Equal chance of heading left or right; flipX makes a fish moving left face left.
        dir = UnityEngine.Random.Range(0, 1.0f) < 0.5f ? -1 : 1;

        fishSprite.flipX = dir == -1;
    }

    public void Move() {
        transform.Translate(Vector3.right * dir * moveSpeed * Time.deltaTime);

        if (Mathf.Abs(transform.position.x) > 300) {
            // Points back toward the centre: at x = 305 the sign is positive, so dir becomes -1.
            dir = Mathf.Sign(transform.position.x) < 0 ? 1 : -1;
            fishSprite.flipX = dir == -1;
        }
    }

    public void Struggle() {
        // Rotation swings between -maxRotAngle and +maxRotAngle, clamping at each end and
        // reversing; with rotSpeed 40 and maxRotAngle 30, one full swing takes 1.5 s.
        rotation += rotDir * rotSpeed * Time.deltaTime;

        if (rotation > maxRotAngle) {
            rotation = maxRotAngle;
            rotDir = -1;
        }
        else if (rotation < -maxRotAngle) {
            rotation = -maxRotAngle;
            rotDir = 1;
        }

        this.transform.localEulerAngles = new Vector3(0, 0, rotation);
    }


    //被钓中
    public void BeCaught() {
        fishState = FishState.BeCaught;

        fishSprite.flipX = false;

        this.fishSprite.transform.localPosition = new Vector3(0, -60, -3);
        this.fishSprite.transform.localEulerAngles = new Vector3(0, 0, 90);

        this.rotation = 0;
        this.rotDir = Random.Range(0, 1.0f) > 0.5f ? 1 : -1;

        // Integer Random.Range excludes its upper bound, so speed is 40–79 degrees per second and
        // the swing limit is 30–59 degrees.
        rotSpeed = Random.Range(40, 80);
        maxRotAngle = Random.Range(30, 60);

        shiny.gameObject.SetActive(false);
    }


    //恢复到自由模式
    public void BeRelease() {
        fishState = FishState.Freedom;
        this.transform.DOKill();


        //恢复鱼的样式
        fishSprite.flipX = false;

        this.fishSprite.transform.localPosition = Vector3.back * -3;
        this.fishSprite.transform.localEulerAngles = Vector3.zero;

        this.transform.localScale = Vector3.one;
        this.transform.localEulerAngles = Vector3.zero;
    }

    //重置鱼
    public void ResetDir() {
        fishSprite.flipX = false;
    }


    //飞到随机位置
    public void FlyRandom() {
        // The integer range gives x from -250 to 249; FlyTo then targets x times 1.4.
        Vector3 pos = new Vector3(UnityEngine.Random.Range(-250, 250), 560, -3);
        FlyTo(pos);
    }

    //飞到指定位置
    public void FlyTo(Vector3 pos) {

        fishSprite.flipX = false;

        this.fishSprite.transform.localPosition = Vector3.back * -3;
        this.fishSprite.transform.localEulerAngles = Vector3.zero;

        fishState = FishState.Fly;
        //开始动画
        this.seq1 = DOTween.Sequence();
        // Scales up to 1.2 in 0.5 s, then down to 0.5 in 0.7 s. The sequence's callback therefore
        // restores scale and deactivates the fish at 1.2 s, before the 1.3 s moves and the 1.8 s
        // spin reach their ends.
        var t1 = this.transform.DOScale(Vector3.one * 1.2f, 0.5f).SetEase(Ease.OutQuad);
        var t2 = this.transform.DOScale(Vector3.one * 0.5f, 0.7f).SetEase(Ease.InQuad);
        seq1.Append(t1);
        seq1.Append(t2);

        t3 = this.transform.DORotate(new Vector3(0, 0, UnityEngine.Random.Range(1000, 1600)), 1.8f, RotateMode.FastBeyond360).Play();
        t4 = this.transform.DOMoveX(pos.x * 1.4f, 1.3f).SetEase(Ease.OutSine);
        t5 = this.transform.DOMoveY(pos.y, 1.3f).SetEase(Ease.OutBack);

        seq1.AppendCallback(() => {
            this.transform.localScale = Vector3.one;
            gameObject.SetActive(false);
        });
        seq1.Play();
    }
}
