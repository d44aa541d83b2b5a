/*
 * One hit, sent with a Damage message: how much, of what type, where it struck and how it flew.
 */
using UnityEngine;

public class DamageObject {
	public int damage;
	public DamageType damageType;
	public Vector3 position;
	public Vector3 velocity;
	
	public DamageObject(int damage, DamageType damageType, Vector3 position, Vector3 velocity) {
		this.damage = damage;
		this.damageType = damageType;
		this.position = position;
		this.velocity = velocity;
	}
}
