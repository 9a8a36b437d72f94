/*
 * Moves the player's transform directly with the arrow keys, by moveForce per frame or by runForce
 * while Left Shift is held. It flips facing by negating localScale.x and toggles the walk
 * animation and footsteps. Space jumps by adding an upward force to the body's Rigidbody2D. The
 * game ends when the head's DamageReceiverIsi2Ura raises OnDefeated.
 */
using UnityEngine;

public class Tohuatama: Player
{
    private AudioSource walkSound;
    public AudioSource jumpSound;
    public float jumpPower = 100.0f;
    public float runForce = 100.0f;

    private bool _is_jampable = true;
    private bool _last_grounded_flag;

    /// <summary>
    /// The new modifier hides Player.Awake, so base.Awake must be called explicitly for the Player
    /// version to run.
    /// </summary>
    new void Awake()
    {
        base.Awake();
        walkSound = GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        DamageReceiverIsi2Ura head_drs = head.GetComponent<DamageReceiverIsi2Ura>();
        head_drs.OnDefeated += OnHeadDestroyed;     // 生首に衝撃を与えられたら死ぬ
    }

    // Update is called once per frame
    void Update()
    {
        processInput();
        CheckDie();
    }

    void CheckDie()
    {
    }

    void processInput()
    {
        float force = 0.0f; 

        if (Input.GetKey(KeyCode.LeftShift))
        {
            force = runForce;
        }
        else
        {
            force = moveForce;
        }

        // Walking stops only when an arrow key is released and neither arrow is still held, so
        // switching direction keeps the walk going.
        if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
        {
            if (!Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow))
            {
                _bodyAnim.SetBool("walk_flag", false);      // 立ち止まったらアニメストップ
                _headAnim.SetBool("nico_flag", true);       // 立ち止まったら真顔になる
                // 足音を止める
                walkSound.Stop();
            }

        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if(transform.localScale.x > 0)
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                _bodyAnim.SetBool("walk_flag", true);       // 歩きモーションON
                _headAnim.SetBool("nico_flag", false);       // 歩きモーション中は顔が真顔じゃなくなる

                walkSound.Play();
            }
            // The step is not scaled by Time.deltaTime: with force 100, each held frame moves 100
            // units.
            transform.position = transform.position - new Vector3(force, 0.0f);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (transform.localScale.x < 0)
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                _bodyAnim.SetBool("walk_flag", true);       // 歩きアニメON
                _headAnim.SetBool("nico_flag", false);       // 歩きモーション中は顔が真顔じゃなくなる
                walkSound.Play();
            }
            transform.position = transform.position + new Vector3(force, 0.0f);
        }

        // Jumping is re-armed only on the frame body.is_grounded turns from false to true, which
        // allows one jump per landing.
        if(!_last_grounded_flag && body.is_grounded)
        {
            _is_jampable = true;
        }

        _last_grounded_flag = body.is_grounded;

        if (_is_jampable && Input.GetKeyDown(KeyCode.Space))
        {
            Rigidbody2D rigid2D = body.GetComponent<Rigidbody2D>();
            rigid2D.AddForce(new Vector2(0.0f, jumpPower));
            jumpSound.Play();
            _is_jampable = false;
        }
    }

    // 生首に衝撃を与えられたら死ぬ
    private void OnHeadDestroyed()
    {
        GameController.GameOvered("いしあたまーるちゃんの頭を落としてしまった……");
    }
}
