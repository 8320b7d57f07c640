/// <summary>
/// Cubic Bezier curve that can be sampled at even speed. The constructor expands the four control
/// points into polynomial coefficients and builds a table of accumulated chord lengths. point turns
/// a length fraction into the curve parameter by looking it up in that table.
/// </summary>
public class LTBezier {
	
	public float length;
	
	private UnityEngine.Vector3 a;
	private UnityEngine.Vector3 aa;
	private UnityEngine.Vector3 bb;
	private UnityEngine.Vector3 cc;
	private float len;
	private float[] arcLengths;

	public LTBezier(UnityEngine.Vector3 a, UnityEngine.Vector3 b, UnityEngine.Vector3 c, UnityEngine.Vector3 d, float precision){
		this.a = a;
		aa = -a + 3*(b-c) + d;
		bb = 3f*(a+c) - 6f*b;
		cc = 3f*(b-a);
		
		// The table has one entry per step plus the start; a precision of 0.05 gives 20 steps and
		// 21 entries.
		this.len = 1.0f / precision;
		this.arcLengths = new float[(int)this.len + 1];
		this.arcLengths[0] = 0;
		
		UnityEngine.Vector3 ov = this.a;
		UnityEngine.Vector3 v;
		float clen = 0.0f;
		for(int i = 1; i <= this.len; i++) {
			v = this.bezierPoint(i * precision);
			clen += (ov-v).magnitude;
			this.arcLengths[i] = clen;
			ov = v;
		}
		this.length = clen;
	}
	
	private float map(float u){
		float targetLength = u * this.arcLengths[(int)this.len];
		int low = 0;
		int high = (int)this.len;
		int index = 0;
		// Binary search for the first table entry that is not below the target length; the next
		// check steps back one entry if it overshot.
		while (low < high) {
			index = low + (high - low) / 2;
				if (this.arcLengths[index] < targetLength) {
				low = index + 1;
			} else {
				high = index;
			}
		}
		if (this.arcLengths[index] > targetLength) {
			index--;
		}
		if (index < 0) {
			index = 0;
		}
		
		// Interpolates linearly inside the segment. With arcLengths[3]=6, arcLengths[4]=8, a
		// target of 7 and len 20, the result is (3+0.5)/20 = 0.175.
		return (index +  (targetLength - this.arcLengths[index]) / (this.arcLengths[index + 1] - this.arcLengths[index])) / this.len;
	}
	
	private UnityEngine.Vector3 bezierPoint(float t) {
		// Evaluates aa·t³ + bb·t² + cc·t + a in Horner form.
		return ((aa * t + bb) * t + cc) * t + a;
	}
	
	public UnityEngine.Vector3 point(float t) {
		return this.bezierPoint(this.map(t));
	}
}
