/*
 * Draws a jagged line between zero and the negation of this object's local position, redrawn every
 * frame with random sideways jitter on the inner points.
 */
using UnityEngine;

public class LightningTarget : MonoBehaviour
{
	public int m_SegCount;
	private LineRenderer m_MyRenderer;
	
	private Vector3[] vertices;
	private float[] offsets;
	
    void Start()
    {
		if( m_SegCount < 2 )
		{
			Debug.LogWarning("At least 2 points required");
			m_SegCount = 2;
		}
		
		m_MyRenderer = GetComponent<LineRenderer>();
		
		m_MyRenderer.SetVertexCount(m_SegCount);
		
		offsets = new float[ m_SegCount-1 ];
		vertices = new Vector3[ m_SegCount-1 ];
    }
	
	void Update()
	{
		m_MyRenderer.SetPosition(0, Vector3.zero );
		m_MyRenderer.SetPosition(m_SegCount-1, -transform.localPosition );
		
		Vector3 vec = -transform.localPosition;
		// Points step evenly along vec and are pushed sideways, perpendicular to it and to the z
		// axis, by -0.1 to 0.099 units. With 4 segments and localPosition (3,0,0), inc is (-1,0,0)
		// and the inner points sit near x = -1 and x = -2.
		Vector3 inc = vec / ( m_SegCount - 1 );
		
		Vector3 dir = Vector3.Cross( inc.normalized, Vector3.back );
		
		for( int i=1; i<m_SegCount-1; ++i )
		{
			offsets[i] = Random.Range(-100,100)/1000.0f;
			vertices[i] = vertices[i-1] + inc + dir * offsets[i];
			m_MyRenderer.SetPosition(i, vertices[i] );
		}
	}
}
