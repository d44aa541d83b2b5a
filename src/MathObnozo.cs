/*
 * Sine and cosine lookup tables, filled once, that give points on a circle cheaply.
 */
using System;
using UnityEngine;

public static class MathObnozo {
	const int steps = 3600;
	static float[] sine, cosine;
	
	public static void SetupLookupTables() {
		sine = new float[steps];
		cosine = new float[steps];
		for (int i = 0; i < steps; i++) {
			sine[i] = (float)Math.Sin(i * 2 * Math.PI / steps);
			cosine[i] = (float)Math.Cos(i * 2 * Math.PI / steps);
		}
	}
	
	// The angle is in radians, and any angle wraps onto the table.
	public static Vector2 Point2OnCircle(float angle, float radius) {
		int i = (int)(angle / (2 * Math.PI) * steps) % steps;
		if (i < 0)
			i += steps;
		return new Vector2(cosine[i] * radius, sine[i] * radius);
	}
}
