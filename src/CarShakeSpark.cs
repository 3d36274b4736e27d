/*
 * Adds impact feedback to a car on collision: it plays a pooled spark effect and a random impact
 * sound, and on a strong enough hit it dents the listed meshes. Start builds a child container and
 * a fixed pool of spark particle systems, which CollisionParticles reuses later. OnCollisionEnter
 * keeps only the part of the relative velocity that lies along the car's ground plane, then checks
 * it against a force threshold. On a deforming hit it saves each mesh's starting vertices once,
 * and DeformMesh pushes nearby vertices away, capping how far each may move from that saved shape.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

/// <summary>
/// 汽车碰撞火花效果
/// </summary>
public class CarShakeSpark : MonoBehaviour
{
    [Header("开启车辆变形效果")]
    public bool isDeformable;
    /// <summary>
    /// Each entry's vertex array is matched by index with originalMeshData, so the order of this
    /// array must not change after the first deforming hit.
    /// </summary>
    public MeshFilter[] deformableMeshFilters;
    Vector3[] colliderVerts;
    struct originalMeshVerts { public Vector3[] meshVerts; }
    originalMeshVerts[] originalMeshData;

    [Header("开启车辆坏损效果")]
    public bool useDamage = true;

    [Header("开启碰撞声音")]
    public bool isCrashPlayAudio = true;
    /// <summary>
    /// DefaultCarImpact1 is listed twice, so with four entries it is picked with probability 2/4
    /// and each of the others 1/4.
    /// </summary>
    string[] shakeAudio = new string[] {
        "DefaultCarImpact1",
        "DefaultCarImpact2",
        "DefaultCarImpact3",
        "DefaultCarImpact1",
    };

    public GameObject contactSparkle;

    /// <summary>
    /// The random jitter added to each dented vertex has length randomizeVertices/500, so the
    /// default 1 gives 0.002 units.
    /// </summary>
    public float randomizeVertices = 1;
    public float damageRadius = 0.5f;
    /// <summary>
    /// The farthest any vertex may drift from its saved original position; zero or less turns the
    /// cap off.
    /// </summary>
    public float maximumDamage = 0.5f; 
    float minimumVertDistanceForDamagedMesh = 0.002f;
    float minimumCollisionForce = 5f; 
    /// <summary>
    /// localVector is scaled by damageMultiplier/50, so a 10 m/s hit with multiplier 1 gives a push
    /// of length 0.2.
    /// </summary>
    public float damageMultiplier = 1;
    Vector3 localVector;

    GameObject allContactParticles;
    public int maximumContactSparkle = 5;
    List<ParticleSystem> contactSparkeList = new List<ParticleSystem>();
    Quaternion rot = Quaternion.identity;

    [HideInInspector]
    public bool sleep = true; 

    private void Start()
    {
        // A container object under the car keeps the pooled spark instances together and makes
        // them follow the car.
        allContactParticles = new GameObject(gameObject.name + "All Contact Particles");
        allContactParticles.transform.SetParent(this.transform);
        allContactParticles.transform.localPosition = Vector3.zero;
        allContactParticles.transform.localRotation = Quaternion.identity;

        if (contactSparkle)
        {
            for (int i = 0; i < maximumContactSparkle; i++)
            {
                GameObject setContactSparkle = Instantiate(contactSparkle, transform.position, Quaternion.identity);
                setContactSparkle.transform.SetParent(allContactParticles.transform);

                contactSparkeList.Add(setContactSparkle.GetComponent<ParticleSystem>());
                // Emission is switched off so pooled systems stay silent until CollisionParticles
                // picks one and plays it.
                setContactSparkle.GetComponent<ParticleSystem>().enableEmission = false;
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (useDamage)
        {
            // Sparks and sound play on every collision while useDamage is on, even when the hit is
            // too weak to dent.
            CollisionParticles(collision.contacts[0].point);
            PlayCrashAudio();
            Vector3 relativeVelocity = collision.relativeVelocity;
            // This scales the velocity by 1 - |dot(up, normal)|. A contact normal along the car's
            // up axis, as in a landing, gives 0; a side hit whose normal is perpendicular to up
            // keeps the full velocity.
            relativeVelocity *= 1 - Mathf.Abs(Vector3.Dot(transform.up, collision.contacts[0].normal));
            // This is how square-on the hit is. For 10 m/s straight along the normal, cos is 1 and
            // the product is 10, which passes the threshold of 5; at 45° it is about 7.07.
            float cos = Mathf.Abs(Vector3.Dot(collision.contacts[0].normal, relativeVelocity.normalized));

            if (relativeVelocity.magnitude * cos >= minimumCollisionForce)
            {
                sleep = false;
                // The impact direction is converted into the car's local space, so the dent
                // direction is measured relative to the car.
                localVector = transform.InverseTransformDirection(relativeVelocity) * (damageMultiplier / 50);

                if(isDeformable)
                {
                    // The error is only logged; with an empty array, the loop below does nothing.
                    if(deformableMeshFilters.Length == 0)
                    {
                        Debug.LogError("还未添加损害变形模型!!!");
                    }
                    // Original vertices are captured lazily on the first deforming hit, so the
                    // shape the damage cap measures against is the mesh at that moment.
                    if (originalMeshData == null)
                        LoadOriginalMeshData();

                    for (int i = 0; i < deformableMeshFilters.Length; i++)
                    {
                        // rot is the identity field, so offsets are applied without any extra
                        // rotation.
                        DeformMesh(deformableMeshFilters[i].mesh, originalMeshData[i].meshVerts, collision, cos, deformableMeshFilters[i].transform, rot);
                    }
                }
            }
        }
    }

    private void PlayCrashAudio ()
    {
        if (isCrashPlayAudio)
        {
            MasterAudio.PlaySound(shakeAudio[Random.Range(0, shakeAudio.Length)]);
        }
    } 

    /// <summary>
    /// Deform the current mesh from externalObject's collision
    /// </summary>
    /// <param name="mesh">The mesh you would like to deform.</param>
    /// <param name="collision">The collision data of the collider hitting this object.</param>
   void DeformMesh (Mesh mesh, Vector3[] originalMesh, Collision collision, float cos, Transform meshTransform, Quaternion rot)
    {
        // Unity returns a copy of the vertex array; the edits only take effect when it is assigned
        // back at the end.
        Vector3[] vertices = mesh.vertices;
        foreach (ContactPoint contact in collision.contacts)
        {
            // The contact point is moved into this mesh's local space so that distances compare
            // with the vertex positions.
            Vector3 contactPoint = meshTransform.InverseTransformPoint(contact.point);
            // Every contact point is applied in turn, so a collision with several contacts dents
            // the same area repeatedly.
            for (int i = 0; i < vertices.Length; i++)
            {
                Vector3 dist = contactPoint - vertices[i];
                if (dist.magnitude < damageRadius)
                {
                    // The falloff is linear: a vertex 0.1 from the contact with damageRadius 0.5
                    // gets (0.5-0.1)/0.5 = 0.8 of localVector times cos, plus the random jitter.
                    vertices[i] += rot * (localVector * (damageRadius - (contactPoint - vertices[i]).magnitude) / damageRadius * cos + Random.onUnitSphere * (randomizeVertices/500));

                   if(maximumDamage > 0)
                    {
                        if((vertices[i] - originalMesh[i]).magnitude > maximumDamage)
                        {
                            // A vertex displaced 0.7 from its original, with maximumDamage 0.5, is
                            // pulled back along the same direction to exactly 0.5.
                            vertices[i] = originalMesh[i] + (vertices[i] - originalMesh[i]).normalized * maximumDamage;
                        }
                            
                    }
                   

                }
            }
        }

        mesh.vertices = vertices;
        // Normals and bounds are recomputed so that lighting and culling follow the dented shape.
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }

    /// <summary>
    /// Plays the contact spark effects at the contact point of a collision.
    /// </summary>
    /// <param name="contactPoint">The contact point of the collision.</param>
    void CollisionParticles(Vector3 contactPoint)
    {

        // This takes the first pooled system that is not playing. If all maximumContactSparkle
        // systems are busy, no spark is shown for this hit.
        for (int i = 0; i < contactSparkeList.Count; i++)
        {
            if (contactSparkeList[i].isPlaying)
                continue;

            contactSparkeList[i].transform.position = contactPoint;
            contactSparkeList[i].enableEmission = true;
            contactSparkeList[i].Play();
            return;
        }
          
    }
    /// <summary>
    /// 存储车辆初始常规模型
    /// </summary>
    void LoadOriginalMeshData()
    {
        originalMeshData = new originalMeshVerts[deformableMeshFilters.Length];
        for (int i = 0; i < deformableMeshFilters.Length; i++)
        {
            // This stores Unity's copy of each filter's vertices, so later dents do not change the
            // saved originals.
            originalMeshData[i].meshVerts = deformableMeshFilters[i].mesh.vertices;
        }
    }
}
