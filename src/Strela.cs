    /*
     * Moves a projectile along its local up axis each physics step and destroys it after 1.5
     * seconds. On contact it damages zombies or other players by tag and then destroys itself.
     * Damage to players comes off armor first, and the player whose owner matches IDowner is
     * skipped.
     */
    using UnityEngine;

    public class Strela : MonoBehaviour
    {
        public float Speed;
        public float tm;
        public int IDowner;
		// Use this for initialization
		void Start () {
	
		}

        void FixedUpdate()
        {
            // Speed is distance per FixedUpdate, not per second, so a Speed of 0.1 at 50 steps a
            // second covers 5 units a second.
            transform.position += transform.up*Speed;
        }
        // Update is called once per frame
        void Update () {
            tm += Time.deltaTime;
            if (tm > 1.5f)
            {
                Destroy(gameObject);
            }
        }

        void OnTriggerEnter2D(Collider2D other2D)
        {
            if (other2D.gameObject.tag == "Wood"|| other2D.gameObject.tag == "Stone" || other2D.gameObject.tag == "Food" )
            {
                Destroy(gameObject);
            }

            if (other2D.gameObject.tag == "BlockItems")
            {
                other2D.gameObject.GetComponent<BackPosition>().OnUdarBack();
                Destroy(gameObject);
            }

            if (other2D.gameObject.tag == "Zombie")
            {
                // Integer Range excludes its upper bound, so each hit removes exactly 2 Hp.
                other2D.gameObject.GetComponent<HPAndDamageZOMBIE>().Hp -= UnityEngine.Random.Range(2, 3);
                Destroy(gameObject);
            }
            if (other2D.gameObject.tag == "PlayerGame")
            {
                // Compares the target's Photon owner with the shooter, so projectiles pass through
                // their own player.
                if (other2D.gameObject.GetComponent<PhotonView>().ownerId != IDowner)
                {
                    if (gameObject.tag == "Strela1")
                    {
                        // While Armor is positive, the whole roll of 5 to 8 comes off armor, and
                        // armor can go below zero. For example, Armor 3 minus a roll of 7 leaves
                        // -4. The next hit then resets Armor to 0 and takes its roll from _HP.
                        if (other2D.gameObject.GetComponent<HP>().Armor > 0)
                        {
                            other2D.gameObject.GetComponent<HP>().Armor -= UnityEngine.Random.Range(5, 9);
                        }
                        else
                        {
                            other2D.gameObject.GetComponent<HP>().Armor = 0;
                            other2D.gameObject.GetComponent<HP>()._HP -= UnityEngine.Random.Range(5, 9);
                        }
                        Destroy(gameObject);
                    }
                    if (gameObject.tag == "Strela2")
                    {
                        if (other2D.gameObject.GetComponent<HP>().Armor > 0)
                        {
                            other2D.gameObject.GetComponent<HP>().Armor -= UnityEngine.Random.Range(9, 15);
                        }
                        else
                        {
                            other2D.gameObject.GetComponent<HP>().Armor = 0;
                            other2D.gameObject.GetComponent<HP>()._HP -= UnityEngine.Random.Range(9, 15);
                        }
                        Destroy(gameObject);
                    }
                    if (gameObject.tag == "bullet1")
                    {
                        if (other2D.gameObject.GetComponent<HP>().Armor > 0)
                        {
                            other2D.gameObject.GetComponent<HP>().Armor -= UnityEngine.Random.Range(14, 18);
                        }
                        else
                        {
                            other2D.gameObject.GetComponent<HP>().Armor = 0;
                            other2D.gameObject.GetComponent<HP>()._HP -= UnityEngine.Random.Range(14, 18);
                        }
                        Destroy(gameObject);
                    }
                    // Removes the projectile after any hit on another player, including projectile
                    // tags not matched above; Destroy is deferred, so repeated calls in one
                    // callback do no extra work.
                    Destroy(gameObject);
                }
            }
        }
    }
