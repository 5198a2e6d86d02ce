/*
 * 【粒子脚本】
 *  在这个脚本中，主要处理的是粒子的运动~
 *    1.粒子应该具有位置信息(transform.position)
 *    2.粒子在场中具有速度信息(rigidbody.velocity)
 *    3.粒子自身应该受到自身定义的吸力半径、吸力大小影响
 *    4.粒子在场中应该受到磁场的影响
 */

using UnityEngine;

/// <summary>
/// Moves a launched particle. Each physics step it sums inverse-square forces from nearby charged
/// objects. It bounces off walls, fails the attempt when it touches a negative charge, and on
/// reaching the end zone shrinks toward it and then wins.
/// </summary>
public class Attrating : MonoBehaviour
{
	/// <summary>
	/// Only colliders on these layers are gathered, inside a sphere of radius m_Radius centred at
	/// the particle's position plus m_Position.
	/// </summary>
	public LayerMask m_MagneticLayers;
	public Vector3 m_Position;
	public float m_Radius;
	/// <summary>
	/// Force strength is m_Factor / distance². For example, m_Factor 10 at distance 2 gives 2.5,
	/// which is then scaled by Time.deltaTime.
	/// </summary>
	public float m_Factor;
	/// <summary>
	/// Scales the velocity on a wall bounce. A value of 0.8 keeps 80% of the speed.
	/// </summary>
	public float m_Loss;
    private Rigidbody m_rigidbody; // 刚体引用
	private bool IsStuck; // 是否结束
	private GameObject Blackhole; // 终点引用 
	private float DyingTime; // 终点自毁时间
	private LineRenderer m_ForceLine; // 力线条引用
    /// <summary>
    /// This is saved before any change this step, so the wall bounce reflects the velocity the
    /// particle had before the contact.
    /// </summary>
    [SerializeField] private Vector3 m_preVelocity = Vector3.zero; // 保存上一帧速度，用于计算反射
	
    void Start()
    {
        m_rigidbody = gameObject.GetComponent<Rigidbody>();
        DyingTime = 1.5f;
		m_ForceLine = gameObject.GetComponent<LineRenderer> ();
    }
    
    void FixedUpdate()
    {
		m_preVelocity = m_rigidbody.velocity; // 物理过程所有关于速度的改变都在FixtedUpdate里处理
		if (IsStuck) { // 已经到终点，获取吸引力而不受场的影响，以最快的速度飞向终点中心
			// Keeps the current speed but aims it at the end object, then cuts it by 5*dt each
			// step; at dt 0.02 that is ×0.9.
			m_rigidbody.velocity = (1.0f - 5 * Time.deltaTime) * (Blackhole.transform.localPosition - transform.localPosition).normalized * m_rigidbody.velocity.magnitude;
			transform.localScale = (1.0f - 1.5f * Time.deltaTime) * transform.localScale;
			DyingTime -= Time.deltaTime;
			// DyingTime starts at 1.5, so the win fires after about 0.7 s. Disabling this
			// component stops further FixedUpdate calls.
			if (DyingTime < 0.8f) {
				TrailRenderer _tr = this.gameObject.GetComponent<TrailRenderer> ();
				Color tmp = _tr.startColor;
				_tr.startColor = new Color(tmp.r, tmp.g, tmp.b, tmp.a * 0.2f);
				tmp = _tr.endColor;
				_tr.endColor = new Color(tmp.r, tmp.g, tmp.b, tmp.a * 0.2f);
				GameManager.State = GameManager.STATE_PLAY_WON;
				this.enabled = false;
				this.gameObject.GetComponent<SpriteRenderer> ().enabled = false;
				this.gameObject.GetComponent<SphereCollider> ().enabled = false;
			}
		} else { // 受场影响
			Collider[] c = Physics.OverlapSphere (transform.position + m_Position, m_Radius, m_MagneticLayers);
			Vector3 sum_force = Vector3.zero; // 场的总体力
			foreach(var p in c){
				// The particle's own collider is skipped in case it sits on a queried layer.
				if (p.gameObject == this.gameObject) // 进入范围的有地图上的粒子（除自身）
					continue;
				if (p.tag == "negative") { // 遇到负粒子，受到吸引
					Debug.Log ("111");
					Vector3 dir = (p.transform.position - transform.position).normalized;
					float strength = m_Factor / Mathf.Pow (Vector3.Distance (p.transform.position, transform.position), 2);
					sum_force += strength * Time.deltaTime * dir;
				}
				if (p.tag == "positive") { // 遇到正粒子，受到排斥
					Vector3 dir = (p.transform.position - transform.position).normalized;
					float strength = m_Factor / Mathf.Pow (Vector3.Distance (p.transform.position, transform.position), 2);
					// A positive charge pushes the particle away from itself.
					sum_force += -strength * Time.deltaTime * dir;
				}
			}
			m_rigidbody.AddForce (sum_force);
		}
    }

	/// <summary>
	/// This only acts while the level is ready or playing, so once a win or failure changes the
	/// state, later triggers are ignored.
	/// </summary>
	void OnTriggerEnter(Collider other){ // 处理碰到负粒子或终点
		if (GameManager.State != GameManager.STATE_PLAY_READY 
			&& GameManager.State != GameManager.STATE_PLAY_PLAYING)
			return;

		switch (other.tag) {
		case "negative":
			Debug.Log ("Failed");
			TrailRenderer _tr = this.gameObject.GetComponent<TrailRenderer> ();
			Color tmp = _tr.startColor;
			_tr.startColor = new Color(tmp.r, tmp.g, tmp.b, tmp.a * 0.2f);
			tmp = _tr.endColor;
			_tr.endColor = new Color(tmp.r, tmp.g, tmp.b, tmp.a * 0.2f);
			// On failure the particle snaps onto the negative charge it touched.
			transform.localPosition = other.transform.localPosition;
			this.enabled = false;
			this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			this.gameObject.GetComponent<SphereCollider>().enabled = false;
			m_rigidbody.velocity = Vector3.zero;
			GameManager.State = GameManager.STATE_PLAY_FAILED;
			break;
		case "end":
			SoundManager.PlayAudioEffect("WIN");
			// FixedUpdate then steers the particle toward Blackhole.
			IsStuck = true;
			Debug.Log("Win");
			Blackhole = other.gameObject;
			break;
		default:
			break;
		}
	}
	
	public void OnCollisionEnter(Collision collision) { // 撞墙反射
		if (collision.gameObject.tag == "wall"){
			SoundManager.PlayAudioEffect("hitWall");
			// Only the first contact's normal is used for the reflection.
			ContactPoint contact = collision.contacts [0];
			m_rigidbody.velocity = Vector3.Reflect(m_Loss * m_preVelocity, contact.normal);
		}
	}

	/// <summary>
	/// Fades and hides the particle like a failure but leaves the game state unchanged.
	/// GameManager.RePlay uses it.
	/// </summary>
	public void RemoveObj(){ // 粒子粉碎
		TrailRenderer _tr = this.gameObject.GetComponent<TrailRenderer> ();
		Color tmp = _tr.startColor;
		_tr.startColor = new Color(tmp.r, tmp.g, tmp.b, tmp.a * 0.2f);
		tmp = _tr.endColor;
		_tr.endColor = new Color(tmp.r, tmp.g, tmp.b, tmp.a * 0.2f);
		this.enabled = false;
		this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
		this.gameObject.GetComponent<SphereCollider>().enabled = false;
		m_rigidbody.velocity = Vector3.zero;
	}
}
