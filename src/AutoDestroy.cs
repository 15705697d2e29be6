/************************************
 * Autodestroys the arrow
 * Add damage to enemey
 * *********************************/
using UnityEngine;

///Destroy Arrow After 8 sec , add force to enemy from arrow
public class AutoDestroy : MonoBehaviour {

	/// <summary>
	/// Set once the arrow has a non-enemy hit point to fly to; until then Update moves it straight
	/// ahead.
	/// </summary>
	bool colided;

	public LayerMask myLayerMask;
	public GameObject post;
	public TrailRenderer line;
	private ZombieAI zombieScr;
	private GameObject arrow_parent;
	private Vector3 point_des;
	private bool zombie_bool;
	private int hitEnemy;
	public GameController cntrol;
	public GameObject BloodParticle;
	RaycastHit hit;
    public bool spwanp;
    int i, j;
	Transform closest;
	/// <summary>
	/// Seconds left before the arrow destroys itself, counted down in Update.
	/// </summary>
	float time = 8.0f;
    private float native_width = 1280;
	private float native_height = 800;
	Transform arm1, leg1, chest1, head1;
    public int Zombiespoint = 0;
	public GameObject ParticalHead;
	/// <summary>
	/// Set by hitp for an enemy hit; from then on Update hands every frame to Hit_Enemy instead of
	/// the flight code.
	/// </summary>
	private bool enemy_;
	/// <summary>
	/// Set when the arrow reaches a non-enemy hit point, so the arrival effects run only once.
	/// </summary>
	private bool target_;
	void Start()
	{
		//Get Controller
		cntrol = GameObject.Find("Controller").GetComponent<GameController>();

		//Arrow Trail Refrance
		line = gameObject.GetComponent<TrailRenderer> ();

	}

	/// <summary>
	/// Receives the raycast that decides where the arrow ends up; the hit is stored either way, but
	/// only a hit whose root object is tagged "enemy" takes the enemy path.
	/// </summary>
	public void hitp(RaycastHit hit1)
	{
	
		 if(hit1.collider.gameObject.transform.root.gameObject.tag.Equals("enemy")  )
                    {//only enemy hits recives destination point
						hit = hit1;
						enemy_ = true;
 						// Retagging the root as "dead" means a later raycast on the same body no
 						// longer passes the enemy check above.
 						hit.collider.gameObject.transform.root.gameObject.tag = "dead";
						 spwanp = true;
                    }
                    else
                    {
 						hit = hit1;
						colided = true;
                    }

	}
	void Update () 
	{	
		if (time > 0)
		{
			time -= Time.deltaTime;//8 second destorying time
		}
		else 
		{
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs
			// once.
			Destroy (gameObject);
 		}
		
		if(enemy_){
		Hit_Enemy ();
		}else
		{
	if (!colided) {

				// With no hit yet, the arrow flies along its own forward axis at 7 units per
				// second.
				gameObject.transform.position += gameObject.transform.TransformDirection (Vector3.forward) * Time.deltaTime * 7f;

		} else if (!target_) {
			// For a non-enemy hit, the arrow closes in at 20.5 units per second until it is within
			// 0.1 units of the point.
			if(Vector3.Distance(gameObject.transform.position, hit.point)>0.1f){
				gameObject.transform.position = Vector3.MoveTowards(transform.position,hit.point,Time.deltaTime *20.5f);
			}else{
        		target_=true;	
				ParticalHead.SetActive (false);
				line.enabled = false;
				// Only a hit object with a Rigidbody gets the blood spawn, placed one unit below
				// the point, and a push of 8000 along the arrow's forward direction at that point.
				if( hit.collider.gameObject.GetComponent<Rigidbody>())//if still have rigid body explode
	           		{//Spawn Blood Particle On Non enemy hit
						
						Instantiate(BloodParticle, new Vector3(hit.point.x, hit.point.y - 1, hit.point.z), Quaternion.identity);
                    	Vector3 forward = transform.TransformDirection(Vector3.forward);
	              		hit.rigidbody.AddForceAtPosition(forward * 8000, hit.point); 
	           		}
			}
		}
		}
	}
		//going slow after 4 distance
	void Hit_Enemy()
	{    
		// spwanp is cleared at once, so this setup runs a single time per enemy hit even though
		// Hit_Enemy is called every frame.
		if(spwanp)
        {
                    spwanp = false;
                    
                    GameObject enemy = hit.collider.gameObject.transform.root.gameObject;

                    point_des = hit.point;
                    colided = true;
                    zombie_bool = true;
                    zombieScr = enemy.GetComponent<ZombieAI>();
                    
            // Hits 4 or more units from the ray's origin slow the enemy and start its follow
            // effect, and the arrow then travels there in the block below; nearer hits resolve at
            // once, so a hit at 2.5 units snaps the arrow onto the point.
            if (hit.distance >= 4)
                    {
                       zombieScr.slow();
                        zombieScr.FollowEffect();
                    }
            else
                    {
                        zombie_bool = false;
                        transform.position = point_des;//put at the point directly
                        // Parenting the arrow to the hit collider keeps it stuck in that body part
                        // as the ragdoll moves.
                        gameObject.transform.parent = hit.collider.gameObject.transform;//arrow become part of enemy
                   		
						 
						//ON HEAD it self deactive head particals (raycast hit only reictagls hits)
                                ParticalHead.SetActive(false);
                               line.enabled = false;
                        
                        //Enemy Physics and Die
                        hit.collider.gameObject.SendMessageUpwards("RagDollREnable", SendMessageOptions.DontRequireReceiver);
                        hit.collider.gameObject.SendMessageUpwards("ArrowHit", SendMessageOptions.DontRequireReceiver);
                        zombieScr.ArrowHit();
                        
                        Vector3 forward = transform.TransformDirection(Vector3.forward);
                        hit.rigidbody.AddForceAtPosition(forward * 8000, hit.point);       
                        Instantiate(BloodParticle, new Vector3(point_des.x, point_des.y - 1, point_des.z), Quaternion.identity);
                        cntrol.countEnemeyDie();
                    }

        }

        // The far-hit flight moves at 6.5 units per second; on arrival within 0.1 units it applies
        // the same impact, parenting and kill count as the near case, and clearing zombie_bool
        // stops it from repeating.
        if (zombie_bool)
        {
					if(Vector3.Distance(gameObject.transform.position, point_des)>0.1f){
						gameObject.transform.position = Vector3.MoveTowards(transform.position,point_des,Time.deltaTime *6.5f);
					}else{
					    zombie_bool = false;
                        Instantiate(BloodParticle, new Vector3(point_des.x, point_des.y - 1, point_des.z), Quaternion.identity);
                        hit.collider.gameObject.SendMessageUpwards("RagDollREnable", SendMessageOptions.DontRequireReceiver);
                        hit.collider.gameObject.SendMessageUpwards("ArrowHit", SendMessageOptions.DontRequireReceiver);
                        gameObject.transform.parent = hit.collider.gameObject.transform;//arrow become part of enemy
                        
                        Vector3 forward = transform.TransformDirection(Vector3.forward);
                        hit.rigidbody.AddForceAtPosition(forward * 8000, hit.point);
						ParticalHead.SetActive(false);
						line.enabled = false;
                        zombieScr.ArrowHit();
                        cntrol.countEnemeyDie();
					}

        }
	}
		 	
}
