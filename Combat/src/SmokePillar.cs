using UnityEngine;

//displays last n seconds of positions of object
public class SmokePillar : MonoBehaviour {
	struct Point {
		public Vector3 position;
		public float time;	//time since trail was created
	}
	
	private Mesh m_mesh;
	private float m_time;			//time elapsed

    public float m_maxHeight = 10f;
	public float m_speed = 2f;		//rise rate
    public float m_granularity = 0.2f;
	
	public float m_width = 0.3f;	//pillar width
	
	public float m_wiggleSpeed = 0.4f;		//speed of width wiggle
	public float m_wiggleStrength = 0.12f;	//strength of width wiggle
	
	private Vector3[] m_positions;	//positions of vertices
	private Vector2[] m_uvs;		//vertex texture coordinates
	private Color[] m_colours;		//vertex colours
	private int[] m_indices;		//trianges as vertex indices
	
	private SimplexNoise2D m_noise;
	
	private System.Collections.Generic.List<Point> m_points; //position (x,y,z) and time (time in world since creation) of each point of trail
	
	private float m_timeSinceLastPoint;
    private int m_maxPoints;
	
	void Start() {
		m_mesh = GetComponent<MeshFilter>().mesh;
		m_mesh.MarkDynamic();
		
		m_time = 0;
		
		m_noise = new SimplexNoise2D((uint) UnityEngine.Random.Range(-int.MaxValue, int.MaxValue));
		
		m_timeSinceLastPoint = 0f;

        // Trail length in points, e.g. height 10 at granularity 0.2 gives 50.
        m_maxPoints = Mathf.CeilToInt(m_maxHeight / m_granularity);

        m_points = new System.Collections.Generic.List<Point>();
		
		//add first points
		Point p;
		p = new Point();
		p.position = transform.position;
		p.time = 0;
		m_points.Add(p);
	}
	
	void Update() {
		//update time
		m_time += Time.deltaTime;
		m_timeSinceLastPoint += Time.deltaTime;
		
		//add point to trail
		if(m_timeSinceLastPoint >= (m_granularity / m_speed)) {
			Point newPoint;
			newPoint = new Point();
			newPoint.position = transform.position;
			newPoint.time = m_time;
			m_points.Insert(0, newPoint);
			
			if(m_points.Count > m_maxPoints) {
				m_points.RemoveAt(m_points.Count - 1);
			}
			
			// Subtracting keeps the leftover time so points stay evenly spaced when frames
			// overshoot the interval.
			m_timeSinceLastPoint -= (m_granularity / m_speed);	//don't set to 0 for better results
		}
		else {
			//The current smoke segment's position should be the thrust gem position
			Point newPoint;
			newPoint = new Point();
			newPoint.time = m_time;
			newPoint.position = transform.position;
			m_points[0] = newPoint;
		}
		
		//move points up with rise rate
		for(int i=1; i<m_points.Count; i++) {
			Point p = m_points[i];
			p.position += Vector3.up * m_speed * Time.deltaTime;
			m_points[i] = p;
		}
		
		//update mesh
		int numPoints = m_points.Count;
		bool needsRebuild = false;	//do we rebuild the triangles?
		
		//Init on demand. In the below loop this is good too since vertex place was added/removed
		if(m_positions == null || m_positions.Length != (numPoints * 2))
		{
			m_positions = new Vector3[numPoints * 2];
		}
		
		if(m_uvs == null || m_uvs.Length != (numPoints * 2))
		{
			m_uvs = new Vector2[numPoints * 2];
		}
		
		for(int i=0; i<numPoints; i++) {
			m_uvs[i * 2] = new Vector2(0f, m_points[i].time * m_speed);
			m_uvs[i * 2 + 1] = new Vector2(1f, m_points[i].time * m_speed);
		}
		
		if(m_colours == null || m_colours.Length != (numPoints * 2)) {
			m_colours = new Color[numPoints * 2];
		}
		
		for(int i=0; i<numPoints; i++) {
			// Alpha falls linearly along the trail, 1 at the newest point and 0 at
			// m_maxHeight/m_granularity points.
			float distPerc = 1 - (i / (m_maxHeight / m_granularity)); //percentage of distance along trail (1 start, 0 end)
			float timeToEnd = m_maxHeight / m_speed;
			// Right after creation the whole column is faded in over maxHeight/speed seconds, e.g.
			// 10/2 = 5 s; after that fadePerc is 0.
			float fadePerc = Mathf.Max(0, 1 - (m_time / timeToEnd));	//how much fade there is this segment has due to age
			float alpha = distPerc - fadePerc;
			
			m_colours[i * 2] = new Color(0, 0, 0, Mathf.Clamp01(alpha));
			m_colours[i * 2 + 1] = m_colours[i * 2];
		}
		
		//rebuild indices if we add a segment
		//Init on demand
		if(m_indices == null || m_indices.Length != (numPoints - 1) * 6)
		{
	    	m_indices = new int[(numPoints - 1) * 6];
			for(int i=0; i<(numPoints - 1); i++) {
				m_indices[i * 6] = (i * 2);
				m_indices[i * 6 + 1] = (i * 2) + 1;
				m_indices[i * 6 + 2] = ((i + 1) * 2);
				
				m_indices[i * 6 + 3] = ((i + 1) * 2);
				m_indices[i * 6 + 4] = ((i + 1) * 2) + 1;
	            m_indices[i * 6 + 5] = (i * 2) + 1;
	    	}
			needsRebuild = true;
		}
		
		//rebuild vertices
		Vector3 camPos = Camera.main.transform.position;	//for efficiency don't do Camera.main repeatedly in loop
		Vector3 myPos = transform.position;
		
		for(int i=0; i<numPoints; i++) {
			//world position of the current point
			float xOff = m_points[i].time / m_granularity;
			Vector3 pointPos = m_points[i].position;
			// Sideways axis perpendicular to the view direction and to up, so the ribbon faces the
			// camera while staying upright.
			Vector3 right = Vector3.Cross(camPos - pointPos, Vector3.up).normalized;
			
			// Each side wiggles with its own noise row (-0.5 and 0.5) so the width varies instead
			// of the column just swaying.
			m_positions[i * 2] = transform.InverseTransformPoint(pointPos + (-right) * ((m_width * 0.5f) + m_wiggleStrength * m_noise.Generate(-0.5f + m_time * m_wiggleSpeed, (xOff + m_time) * m_wiggleSpeed)));
			m_positions[i * 2 + 1] = transform.InverseTransformPoint(pointPos + (right) * ((m_width * 0.5f) + m_wiggleStrength * m_noise.Generate(0.5f + m_time * m_wiggleSpeed, (xOff + m_time) * m_wiggleSpeed)));
		}
		
		//update the mesh
		m_mesh.vertices = m_positions;
		if(needsRebuild) m_mesh.triangles = m_indices; //rebuild triangles only if we need to
		m_mesh.uv = m_uvs;
		m_mesh.colors = m_colours;
		m_mesh.RecalculateBounds();
	}
}
