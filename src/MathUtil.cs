using System;
using UnityEngine;

internal static class MathUtil {
	
	// Remap linear interval [in0,in1] to [out0,out1]
	public static float RemapInterval( float x, float in0, float in1, float out0, float out1 ) {
		// Mathf.Lerp clamps its factor to 0..1, so an x outside [in0,in1] gives out0 or out1. in0
		// must differ from in1. Example: x=5 on [0,10] to [100,200] gives 150.
		return Mathf.Lerp( out0, out1, (x - in0) / (in1 - in0) );
	}
	
	// Remap interval [in0,in1] to [out0,out1], clip result outside [out0,out1]
	public static float RemapIntervalClip( float x, float in0, float in1, float out0, float out1 ) {
		// Clamping the factor keeps the result between out0 and out1. Example: x=15 on [0,10] to
		// [100,200] gives 200.
		return Mathf.Lerp( out0, out1, Mathf.Clamp( (x - in0) / (in1 - in0), 0f, 1f ) );
	}
	
	// Clamp euler angle to [min, max]; 
	// Shifts the angle by 360 degrees if it lies outside [-360, 360] and clamps it to the min..max interval.
	//
	public static float ClampAngle( float angle, float min, float max ) {
		// Only one 360 shift is applied, so -400 becomes -40, but -800 becomes -440 and is then
		// clamped to min.
		if( angle < -360f ) angle += 360f;
		if( angle > 360f) angle -= 360f;
		// Example: ClampAngle(370, -80, 80) shifts to 10, which lies inside the range, so 10 is
		// returned.
		return Mathf.Clamp(angle, min, max);
	}

	// Determine signed angle between fwd, targetDir given up vector
	//
	// ( Vector3.Dot gives +- angle but we don't know the direction )
	//
	// Computes = (fwd x targetDir) dot up ; this is sine; >0 means up vector points to (fwd x targetDir) direction
	// 
	public static float AngleDir( Vector3 fwd, Vector3 targetDir, Vector3 up ) {
		// The sign of (fwd x targetDir) . up tells which side of fwd targetDir lies on. Only the
		// sign is returned, never the magnitude.
		Vector3 perp = Vector3.Cross( fwd, targetDir );
		float sine = Vector3.Dot( perp, up );
		if( sine > 0.0f ) {
			return 1.0f;
		} else {	// negative 
			if( sine < 0.0f ) {
				return -1.0f;
			} else {
				// Zero when the vectors are parallel or antiparallel, or when their cross product
				// is perpendicular to up.
				return 0.0f;
			}
		}
		
	}

	// Compute continuous angle between fwd and targetDir, where range is 0..360 degrees. Positive sense is 
	// given by up vector setting.
	//  
	public static float ContinousAngle( Vector3 fwd, Vector3 targetDir, Vector3 up ) {
		// Vector3.Angle only yields 0..180 degrees. The negative side is mirrored, so 90 degrees
		// on that side becomes 270.
		float a = Vector3.Angle( fwd, targetDir ); 
		float dirangle = AngleDir( fwd, targetDir, up );
		if ( dirangle == -1.0f ) {
			return 360.0f - a;
		}
		// Collinear vectors give AngleDir 0, so they return 0 or 180 unchanged.
		return a;
	}

	// Compute parallel component of n relative to unitBasis
	//
 	public static Vector3 ParallelComponent( Vector3 n, Vector3 unitBasis ) {
		// unitBasis must have length 1. Otherwise the result is scaled by its squared length.
		return unitBasis * Vector3.Dot( n, unitBasis );
	}

	// Given a vector, n, and a unit basis defining a local space, return component 
	// of n perpendicular to basis. That is, we decompose n into parallel and perpendicular 
	// components relative to basis and return the perpendicular component.
	//
	public static Vector3 PerpendicularComponent( Vector3 n, Vector3 unitBasis ) {
		return n - ParallelComponent( n, unitBasis );
	}
	
	//  Truncate the magnitude of a vector to maxLength given.
	//
	public static Vector3 TruncateLength( Vector3 n, float maxLength )
	{
	    // Squared lengths are compared so the square root is only taken when truncating. Example:
	    // n=(3,4,0), maxLength 2 gives length 5, scale 0.4, result (1.2,1.6,0).
	    float maxLengthSqr = maxLength * maxLength;
	    float vecLengthSqr = n.x*n.x + n.y*n.y + n.z*n.z;
	    if ( vecLengthSqr <= maxLengthSqr ) return n;
		return n * (maxLength / Mathf.Sqrt(vecLengthSqr));
	}

	// Given a vector, n, and a unit basis vector which is the center line of a cone
	// restrict the deviation of n from the center line of the cone to at most the limiting
	// cosine of the angle.
	//
	//	cosineOfConeAngle -- limiting cosine of the angle
	//  basis -- basis of cone
	//
	public static Vector3 LimitMaxDeviationAngle( Vector3 source, float cosineOfConeAngle, Vector3 basis )
	{
 		return MathUtil.LimitDeviationAngle(true, source, cosineOfConeAngle, basis);
	}

	// Given a vector, n, and a unit basis vector which is the center line of a cone
	// restrict the deviation of n from the center line of the cone to be at least the  
	// cosine of the angle.
	//
	//	cosineOfConeAngle -- limiting cosine of the angle
	//  basis -- basis of cone
	//
	public static Vector3 LimitMinDeviationAngle( Vector3 source, float cosineOfConeAngle, Vector3 basis )
	{
 		return MathUtil.LimitDeviationAngle(false, source, cosineOfConeAngle, basis);
	}


	/// <summary>
	/// insideOrOutside true keeps source inside the cone, false keeps it outside. basis must be
	/// unit length.
	/// </summary>
	private static Vector3 LimitDeviationAngle( bool insideOrOutside, Vector3 source, float cosineOfConeAngle, Vector3 basis )
	{
		float sourceLength = source.magnitude;
		// A zero vector has no direction, so it is returned as is rather than divided by zero.
		if ( sourceLength == 0 ) return source;
		Vector3 direction = source / sourceLength;
		
		float actualCosine = Vector3.Dot( direction, basis );
		
		// Don't deviate within cone defined by limit
   		if ( insideOrOutside ) 
		{
  			if ( actualCosine >= cosineOfConeAngle ) return source; // source inside cone
		}
		else
		{
    		if ( actualCosine <= cosineOfConeAngle ) return source; // source outside cone
		}


		// Now we need to determine how to deviate the input vector to satisfy the cone angle restriction
		
		Vector3 perpDir = MathUtil.PerpendicularComponent( source, basis );
		// If source lies along basis, perpDir is zero and normalizes to zero. The result is then
		// basis * cosine * sourceLength.
		Vector3 perpDirNorm = perpDir.normalized;

		// The perpendicular and parallel directions and magnitudes define a right triangle where the hypotenuse is our source vector
		//
		float parallelMag = Mathf.Sqrt(1-cosineOfConeAngle*cosineOfConeAngle); //a = b * sin(A) where alpha is 90 deg
		
		// Chosen parallel vector, defines the adjacent side of our right triangle
		Vector3 basisDir = basis * cosineOfConeAngle; // adj
		
		Vector3 newPerpDir = perpDirNorm * parallelMag; // oppos
		
		// cos^2 + sin^2 = 1, so the result sits exactly on the cone surface and keeps the source
		// length.
		return (basisDir + newPerpDir) * sourceLength;
	}

	// Returns 'Hermite' interpolation factors
	 public static void Hermite( float t, out float h1, out float h2, out float h3, out float h4 )
	 {
		// Cubic Hermite basis. h1 weights the start point, h2 the end point, h3 the start tangent,
		// h4 the end tangent. At t=0 only h1 is 1; at t=1 only h2 is 1.
		float t2 = t*t;
		float t3 = t * t2;
		h1 = 2 * t3 - 3*t2 + 1 ;
		h2 = -2 * t3 + 3*t2 ;
		h3 = t3 - 2*t2 + t ;
		h4 = t3 - t2 ;
	}
	
	// Fisher-Yatess shuffle for int arrays
	public static void ShuffleIntArray( int[] arr )
	{
   		// The loop ends at i=1, so empty and one-element arrays are left unchanged.
   		for( int i = arr.Length - 1; i > 0; i-- )
   		{
   			// The int overload of Random.Range excludes its max, so i+1 makes j range over 0..i.
   			int j = (int)UnityEngine.Random.Range( 0, i+1 );
			if( i != j )
			{
      			int tmp = arr[i];
      			arr[i] = arr[j];
      			arr[j] = tmp;
			}
   		}
	}
} // MathUtil class
