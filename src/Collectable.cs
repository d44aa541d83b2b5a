/*
 * A pickup. Once the player comes within range, it hands itself to the player's Collect and goes
 * away.
 */
using UnityEngine;

public class Collectable : MonoBehaviour {
	public enum CollectableType { BulletAmmo, KnifeAmmo, Exit, Health, Shovel, SingleKnife }
	
	public CollectableType collectableType;
	public string nextLevel;
	public float range = 1;
	public Player player;
	
	protected virtual void Awake() {
		player = FindObjectOfType<Player>();
	}
	
	// Update is called once per frame
	protected virtual void Update() {
		if (Vector3.Distance(transform.position, player.transform.position) < range) {
			player.Collect(this);
			Destroy(gameObject);
		}
	}
}
