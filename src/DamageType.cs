/*
 * What dealt a hit.
 */
public enum DamageType { Bullet, Knife, Shovel }
