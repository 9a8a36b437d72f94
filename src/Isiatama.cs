/*
 * Drives a player made of a main head, its neck and body, plus any number of duplicated sub heads,
 * which are stored in _sub_heads with their necks. Update reads keys to turn every head toward the
 * arrow direction and to set a push force, which FixedUpdate applies to each head's Rigidbody2D.
 * Item methods change animations and raise counters. CheckDie polls sizes, head count, neck length
 * and those counters, and calls GameOvered with a cause. When the main head is lost, DestroyHead
 * promotes the first sub head.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Mutable two-value holder, used here to keep each sub head paired with its own neck.
/// </summary>
public class Pair<T, U> {
    public Pair(){
    }

    public Pair(T t, U u){
        First = t;
        Second = u;
    }

    public  T First{ get; set; }
    public  U Second{ get; set; }
};

[RequireComponent(typeof(Sprite))]
public class Isiatama : Player
{
    #region members
    public float rotateSpeed = 1f;

    public float upperLimitHeight=400;
    public float upperLimitWidth = 400;
    public float lowerLimitHeight = 0.1f;
    public float lowerLimitWidth = 0.1f;

    public int hageLimit = 20;
    public int nugeLimit = 20;
    public int shootItemLimit = 5;
    public int afroLimit = 6;

    public int headCountLimit = 128;

    public float neckLengthLimit=70;
    #endregion

    #region privates
    const float addMassPerHead = 0.25f;

    /// <summary>
    /// Neither the main head nor _neck is in this list, which is why headCount adds one.
    /// </summary>
    List<Pair<Head,Neck>> _sub_heads = new List<Pair<Head,Neck>>();
    Neck _neck;
    #endregion

    #region properties
    public  int headCount {
        get {
            // For example, pressing H twice leaves two sub heads and a count of 3; CheckDie ends
            // the game once this exceeds headCountLimit.
            return _sub_heads.Count + 1;
        }
    }
    #endregion

    void Awake(){
        base.Awake();
        // The first Neck among the children becomes the main neck, which DuplicateHead copies and
        // DestroyHead removes.
        _neck=GetComponentInChildren<Neck> ();
    }

	void Start () {
        StartCoroutine("CheckDie");
	}

    public bool shooting;
    public AudioSource moveSound;

    void Update () {
        if (isOperatable)
        {
            if (shooting)
            {
                ShootBulletByAllHead();
            }
            processInput();
        }
    }

    void FixedUpdate()
    {
        // Update sets the request from input and it is applied here, so the force is added on the
        // physics step.
        if (_head_accelerate_request != 0)
        {
            AccelerateHead(_head_accelerate_request);
        }
    }

    IEnumerator CheckDie(){
        while (true){
            if (head != null)
            {
                // Bit flags: 1 too wide, 2 too tall, 4 too thin, 8 too flat; too tall and thin reads as
                // too tall, too wide and flat as too flat.
                int ds=0;
                // 大きさの範囲を超えてたら殺せ
                float w_max = Mathf.Max(Mathf.Abs(head.transform.localScale.x), Mathf.Abs(body.transform.localScale.x));
                // Scales are compared as absolute values, because Reverse makes x negative when
                // the player faces the other way.
                float h_max = Mathf.Abs(head.transform.localScale.y > body.transform.localScale.y ? head.transform.localScale.y : body.transform.localScale.y);
                float w_min = Mathf.Min(Mathf.Abs(head.transform.localScale.x), Mathf.Abs(body.transform.localScale.x));
                float h_min = Mathf.Abs(head.transform.localScale.y < body.transform.localScale.y ? head.transform.localScale.y : body.transform.localScale.y);
                // Because of the else-if, width sets at most one of 1 or 4 and height at most one
                // of 2 or 8.
                if (w_max > upperLimitWidth)
                {
                    ds |= 1;
                }else if (w_min < lowerLimitWidth) {
                    ds |= 4;
                }
                if (h_max > upperLimitHeight)
                {
                    ds |= 2;
                }else if (h_min < lowerLimitHeight)
                {
                    ds |= 8;
                }
                // Every reachable nonzero value has a case; with the default limits, a width of
                // 500 and a height of 0.05 give 1|8 = 9, the flat message.
                switch (ds)
                {
                case 1:
                    GameController.GameOvered("太すぎて　なんか　死んだ");
                    break;
                case 2:
                case 6:
                    GameController.GameOvered("伸びすぎて　そーめんみたくなって　死んだ");
                    break;
                case 3:
                    GameController.GameOvered("でかすぎて　見えない壁に挟まれて　潰れた");
                    break;
                case 4:
                    GameController.GameOvered("細すぎて　折れてしまった");
                    break;
                case 8:
                case 9:
                    GameController.GameOvered("平べったすぎて　やっぱり　死んじゃった");
                    break;
                case 12:
                    GameController.GameOvered("ちちゃすぎて　見えなくなってしまった");
                    break;
                default:
                    break;
                }
            }

            // The four checks are spread over 0.05-second waits, so a full pass takes about 0.2
            // seconds; the loop keeps running after a game over and relies on GameOvered ignoring
            // repeat calls.
            yield return new WaitForSeconds(0.05f);

            if (headCountLimit < headCount)
            {
                GameController.GameOvered("頭が増えすぎて　アイデンティティが　崩壊した");
            }

            yield return new WaitForSeconds(0.05f);

            // The distance on the main head's SpringJoint2D is treated as the neck length; the
            // check is skipped when the head is gone.
            SpringJoint2D joint = head != null ? head.GetComponent<SpringJoint2D>() : null;
            if (joint != null && joint.distance > neckLengthLimit)
            {
                GameController.GameOvered("首が伸びすぎて　頭に　血が回らなくなった");
            }

            yield return new WaitForSeconds(0.05f);

            // At most one counter cause is reported per pass, and the counters are checked in this
            // order.
            if (_nugeCount > nugeLimit)
            {
                GameController.GameOvered("服が脱げすぎて　恥ずかしさのあまり　死んだ");
            }
            else if (_hageCount > hageLimit)
            {
                GameController.GameOvered("はげすぎて　頭がてかりすぎて　死んだ");
            }
            else if (_afroCount > afroLimit)
            {
                GameController.GameOvered("アフロにしすぎて　頭の重さに　耐えられなくなった");
            }
            else if (_shootItemCount > shootItemLimit)
            {
                GameController.GameOvered("頭から　弾を発射しすぎて　魂が抜けてしまった");
            }
            yield return new WaitForSeconds(0.05f);
        }
    }

    void processInput()
    {
        ChangeDirectionProc();

        // 押している間の移動操作
        if (Input.GetKey(KeyCode.Space)
            || Input.GetKey(KeyCode.LeftShift))
        {
            // moveForce comes from Player; while either key is held, the request stays at that
            // force every frame.
            _head_accelerate_request = moveForce;
        }
        else
        {
            _head_accelerate_request = 0;
        }

        // 特定キーで動いた時のアニメーション
        if (Input.GetKeyDown(KeyCode.Space)
            || Input.GetKeyDown(KeyCode.LeftShift))
        {
            // Pressing either key starts the move sound and the walk animation, and releasing
            // either one stops them.
            moveSound.Play();
            _bodyAnim.SetBool("walk_flag", true);
            _headAnim.SetBool("nico_flag", false);
        }
        else if (Input.GetKeyUp(KeyCode.Space)
            || Input.GetKeyUp(KeyCode.LeftShift))
        {
            moveSound.Stop();
            _bodyAnim.SetBool("walk_flag", false);
            _headAnim.SetBool("nico_flag", true);
        }

        // 頭を増やす操作
        if (Input.GetKeyDown(KeyCode.H))
        {
            DuplicateHead();
        }

        // 頭のサイズをリセットするコマンド
        if (Input.GetKeyDown(KeyCode.R))
        {
            ResetSize();
        }
    }

    void ChangeDirectionProc()
    {
        float x_axis_raw = Input.GetAxisRaw("Horizontal");
        float y_axis_raw = Input.GetAxisRaw("Vertical");
        bool no_key_pushed = (x_axis_raw == 0 && y_axis_raw == 0);
        // Atan2 measures from +x, so subtracting 90 degrees gives a z rotation in which 0 means
        // up; Up gives 0, and Right gives 0 − 90 = −90 degrees.
        float target_dir_rad = no_key_pushed ? 0 : Mathf.Atan2(y_axis_raw, x_axis_raw) - Mathf.PI/2;
        if (no_key_pushed == false)
        {
            RotateHead(rotateSpeed, target_dir_rad);
        }
    }

    void AddHead(Head phead, Neck pneck)
    {
        // Parenting the sub head under this object lets an IsiatamaHead find this component with
        // GetComponentInParent.
        phead.transform.parent = transform;
        pneck.transform.parent = transform;
        _sub_heads.Add(new Pair<Head, Neck>(phead, pneck));

        Rigidbody2D _rb =  body.GetComponent<Rigidbody2D>();
        // Each added head increases the body's mass by 0.25, and DestroyHead subtracts the same
        // amount.
        _rb.mass += addMassPerHead;

        pneck.body = body.gameObject;
        pneck.head = phead.gameObject;
    }

    public void DuplicateHead()
    {
        // Clones the current main head and main neck at their positions; AddHead then attaches the
        // new neck between the body and the clone.
        Head new_head = (Instantiate(head.gameObject, head.transform.position,head.transform.rotation) as GameObject).GetComponent<Head>();
        Neck new_neck = (Instantiate(_neck.gameObject, _neck.transform.position, _neck.transform.rotation) as GameObject).GetComponent<Neck>();
        AddHead(new_head, new_neck);

    }

    void RotateHead(float force, float target_dir_rad)
    {
        float target_dir_deg=target_dir_rad*Mathf.Rad2Deg;
        ApplyOperationToAllHeads((Head h)=>{
            float cur_z_deg=h.transform.rotation.eulerAngles.z;
            // The difference is wrapped into [-180, 180): a target of −90 with z at 0 gives 270,
            // which becomes −90, so the head turns clockwise the short way.
            double plus_dir = target_dir_deg - cur_z_deg;
            while (plus_dir < 0) plus_dir += 360;
            plus_dir = plus_dir % 360;
            if (plus_dir >=180) plus_dir -= 360;
            bool r2l = plus_dir > 0 ? true : false;

            // force is a rate in degrees per second, signed toward the shorter direction.
            double deg=force * (r2l?1:-1) * Time.deltaTime;

            // When the remaining angle fits inside one frame's step, the head snaps to the target
            // instead of overshooting.
            if (System.Math.Abs(plus_dir) <= System.Math.Abs(deg)) {
                h.transform.Rotate(new Vector3(0.0f, 0.0f, (float)plus_dir));
            }else{
                h.transform.Rotate(new Vector3(0.0f, 0.0f, (float)deg));
            }
        });
    }

    void Reverse(bool rev_flag)
    {

        // 身体の向き変える
        if (head.transform.localScale.x > 0 && rev_flag
            || head.transform.localScale.x < 0 && rev_flag == false
        ) {
            head.transform.localScale = new Vector3(-head.transform.localScale.x, head.transform.localScale.y, head.transform.localScale.z);
            body.transform.localScale = new Vector3(-body.transform.localScale.x, body.transform.localScale.y, body.transform.localScale.z);
        }

        // それぞれの頭の向きを変える
        foreach (Pair<Head,Neck>pair  in _sub_heads){
            if (pair.First.transform.localScale.x>0 && rev_flag
                || pair.First.transform.localScale.x<0 && rev_flag == false
                )
            {
                pair.First.transform.localScale=new Vector3(-pair.First.transform.localScale.x, pair.First.transform.localScale.y, pair.First.transform.localScale.z);
            }
        }
    }

    void AccelerateHead(float force)
    {
        ApplyOperationToAllHeads((Head h) =>
        {
            Rigidbody2D _rb = h.GetComponent<Rigidbody2D>();
            // The push runs along the head's local up, which is the z angle plus 90 degrees
            // measured from +x; a z of −90 gives 0, a push to the right.
            _rb.AddForce(new Vector2(
				Mathf.Cos (_rb.gameObject.transform.eulerAngles.z * Mathf.Deg2Rad + Mathf.PI / 2.0f),
				Mathf.Sin (_rb.gameObject.transform.eulerAngles.z * Mathf.Deg2Rad + Mathf.PI / 2.0f)
				).normalized
				* force);
        });
    }

    public void ResetSize()
    {
        // The coroutine finishes in its first step: every head and the body are set to scale 1,
        // and every head's spring distance to 0.
        StartCoroutine("ResetSizeAnimation");
    }

    IEnumerator ResetSizeAnimation()
    {
        ApplyOperationToAllHeadsAndBodies((GameObject g) =>
        {
            g.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        });
        ApplyOperationToAllHeads((Head h) =>
        {
            SpringJoint2D sp=h.GetComponent<SpringJoint2D>();
            // Every head, sub heads included, needs a SpringJoint2D here.
            sp.distance = 0;
        });

        

        yield break;
    }

    public void Hagaru()
    {
        // Setting hage and clearing any pending afro trigger lets the later of the two items win;
        // the same is done for each sub head that has an Animator.
        _headAnim.SetTrigger("hage_trigger");
        _headAnim.ResetTrigger("afro_trigger");

        foreach (Pair<Head, Neck> p in _sub_heads)
        {
            Animator _anim = p.First.gameObject.GetComponent<Animator>();
            if (_anim != null)
            {
                _anim.SetTrigger("hage_trigger");
                _anim.ResetTrigger("afro_trigger");
            }
        }
        // Counts toward hageLimit, which CheckDie compares.
        _hageCount++;
    }

    public void ApplyOperationToAllHeads(System.Action<Head> operation)
    {
        // The main head is visited first, then the sub heads in list order.
        operation(head);
        foreach (Pair<Head, Neck> p in _sub_heads)
        {
            operation(p.First);

        }
    }

    public void ApplyOperationToAllBodis(System.Action<Body> operation)
    {
        operation(body);
    }

    public void ApplyOperationToAllHeadsAndBodies(System.Action<GameObject> operation)
    {
        operation(head.gameObject);
        foreach (Pair<Head, Neck> p in _sub_heads)
        {
            operation(p.First.gameObject);

        }
        operation(body.gameObject);
    }

    public void Nugeru()
    {
        _bodyAnim.SetTrigger("nuge_trigger");
        // Counts toward nugeLimit, which CheckDie compares.
        _nugeCount++;
    }

    public void Afrize()
    {
        _headAnim.SetTrigger("afro_trigger");
        _headAnim.ResetTrigger("hage_trigger");

        foreach (Pair<Head, Neck> p in _sub_heads)
        {
            Animator _anim = p.First.gameObject.GetComponent<Animator>();
            if (_anim != null)
            {
                _anim.SetTrigger("afro_trigger");
                _anim.ResetTrigger("hage_trigger");
            }
        }
        _afroCount++;

    }
    public void ResetHageNugeAfroCount()
    {
        // _shootItemCount is not reset, and shooting stays true once set.
        _hageCount = 0;
        _nugeCount = 0;
        _afroCount = 0;
    }

    int _hageCount;
    int _nugeCount;
    int _afroCount;
    int _shootItemCount;

    public void Shootablize()
    {
        // From now on Update asks every head to shoot on each frame; each receiver of ShootBullet,
        // such as BulletShooter, limits its own rate.
        shooting = true;
        _shootItemCount++;
    }

    void ShootBulletByAllHead()
    {
        ApplyOperationToAllHeads((Head h) =>
        {
            h.gameObject.SendMessage("ShootBullet");
        });
    }

    public void DestroyHead(Head h)
    {
        // The body loses one head's mass whichever head is removed.
        Rigidbody2D _rb = body.GetComponent<Rigidbody2D>();
        if(_rb !=null)
        {
            _rb.mass -= addMassPerHead;
        }
        if (head == h)  // 本体の頭だったら
        {
            Destroy(head.gameObject);
            Destroy(_neck.gameObject);
            // The first sub head and its neck become the main pair; with no sub heads left, the
            // game ends.
            if (_sub_heads.Count != 0)
            {
                head = _sub_heads[0].First;
                _neck = _sub_heads[0].Second;
                _sub_heads.RemoveAt(0);
            }else{
                GameController.GameOvered("頭が　なくなってしまった");
            }
        }
        else  // 脇役の頭だったら
        {
            foreach (Pair<Head,Neck>p in _sub_heads){
                if (p.First == h)
                {
                    Destroy(p.First.gameObject);
                    Destroy(p.Second.gameObject);
                    _sub_heads.Remove(p);
                    // Breaking right after Remove stops the foreach from continuing over a list
                    // that has just changed.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Force set by processInput in Update and read by FixedUpdate; 0 means no push.
    /// </summary>
    float _head_accelerate_request;
}
