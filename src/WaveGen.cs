/*
 * Animates a mesh as a sine wave travelling along x. Each frame it rebuilds every vertex height
 * from the vertex's original x and the elapsed time, then recalculates the normals.
 */
using UnityEngine;

public class WaveGen : MonoBehaviour
{
    public float amplitud = 1f;
    public float frecuencia = 1f;
    public float velocidad = 1f;
    private float tiempo;

    private Vector3[] verticesOriginales;
    private Mesh mesh;

    void Start()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        // Heights are always computed from these stored vertices, so the wave does not build up on
        // itself frame after frame.
        verticesOriginales = mesh.vertices;
    }

    void Update()
    {
        GenerarOlas();
    }

    void GenerarOlas()
    {
        tiempo += Time.deltaTime;

        Vector3[] nuevosVertices = new Vector3[verticesOriginales.Length];

        for (int i = 0; i < verticesOriginales.Length; i++)
        {
            Vector3 vertice = verticesOriginales[i];
            // The original y is discarded; with all three settings at 1, a vertex at x = 0 with
            // tiempo = π/2 gets y = 1.
            vertice.y = Mathf.Sin((vertice.x + tiempo * velocidad) * frecuencia) * amplitud;
            nuevosVertices[i] = vertice;
        }

        mesh.vertices = nuevosVertices;
        mesh.RecalculateNormals();
    }
}
