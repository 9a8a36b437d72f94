/*
 * Fires bulletPrefab along this object's z rotation plus rotateGapDeg, at most once per
 * shootInterval seconds, and gives the bullet this object's scale.
 */
using UnityEngine;

public class BulletShooter : MonoBehaviour {
    public GameObject bulletPrefab;
    public float shootSpeed = 1f;
    float _lastShooterTime = 0;
    public float shootInterval = 0.1f;
    public float rotateGapDeg = 90;

    public void ShootBullet()
    {
        // With the default gap of 90, a rotation of 0 gives 90 degrees, so the velocity (cos 90°,
        // sin 90°) points straight up.
        float shoot_dir_deg = transform.rotation.eulerAngles.z + rotateGapDeg;

        // タイミングが合っていたら
        if (Time.time - _lastShooterTime > shootInterval)
        {
            // 生成
            GameObject go = (GameObject)Instantiate(bulletPrefab, transform.position, transform.rotation);
            go.transform.localScale = transform.localScale;

            // 速度を設定する
           if (go != null)
            {
                Rigidbody2D _rb=go.GetComponent<Rigidbody2D>();
                if (_rb != null)
                {
                    _rb.velocity =
             		    new Vector2 (
                            Mathf.Cos (shoot_dir_deg * Mathf.Deg2Rad),
				            Mathf.Sin (shoot_dir_deg * Mathf.Deg2Rad)
			            )
                        * shootSpeed;
                }
            }

            // The timer resets only when a bullet spawns, so calls made inside the interval are
            // dropped rather than queued.
            _lastShooterTime = Time.time;
        }
    }

}
