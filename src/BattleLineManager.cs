/*
 * Places LINE_COUNT line objects evenly around a circle in the XY plane and spins them each frame
 * at lineRotationSpeed radians per second. Their material colors drift toward the current color
 * group's line colors.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleLineManager : MonoBehaviour
{
    /// <summary>
    /// The default speed is given in degrees and converted to radians here.
    /// </summary>
    private float _lineRotationSpeed =  Mathf.Deg2Rad * cs.DEFAULT_LINE_ROTATION_SPEED;
    private List<Transform> lines = new List<Transform>();
    private float firstLineAngle = 0;

    public float lineRotationSpeed
    {
        private set
        {
            _lineRotationSpeed = value;
        }
        get
        {
            return _lineRotationSpeed;
        }
    }
    void Start()
    {
        InitLines();
    }

    void InitLines()
    {
        
        UnityEngine.Object prefab = Resources.Load("line");
        // With LINE_COUNT 6 the step is 2π/6, about 1.047 radians, so the lines sit 60 degrees
        // apart.
        float onceAngle = Mathf.PI * 2 / cs.LINE_COUNT;
        for (int i = 0; i < cs.LINE_COUNT; i++)
        {
            Transform line = (Instantiate(prefab) as GameObject).transform;
            SetLineAngle(line, onceAngle * i);
            // Each line is named after its starting angle in radians.
            line.name = string.Format("{0}", onceAngle * i);
            lines.Add(line);
        }
    }

    /// <summary>
    /// The radius is RADIUS + 0.5; z is left unchanged.
    /// </summary>
    private void SetLineAngle(Transform line, float angle)
    {
        Vector3 pos = line.position;
        pos.x = Mathf.Cos(angle) * (cs.RADIUS + 0.5f);
        pos.y = Mathf.Sin(angle) * (cs.RADIUS + 0.5f);
        line.position = pos;
    }

    void Update()
    {
        float dt = Time.deltaTime;
        UpdateLines(dt);
    }

    public void UpdateLines(float dt)
    {
        float onceAngle = Mathf.PI * 2 / cs.LINE_COUNT;
        // All lines share one growing base angle, so their spacing never changes.
        firstLineAngle += lineRotationSpeed * dt;
        for (int i = 0; i < lines.Count; i++)
        {
            Transform line = lines[i];
            SetLineAngle(line, firstLineAngle + i * onceAngle);
        }

        if (null != ColorManager.instance
            && ColorManager.instance.newColorGroup != null)
        {
            Color albedoTo = ColorManager.instance.newColorGroup.lineAlbedo;
            Color emissionTo = ColorManager.instance.newColorGroup.lineEmission;

            for (int i = 0; i < lines.Count; i++)
            {
                Transform line = lines[i];
                // Renderer.material gives each line its own material instance, so each line is
                // tinted separately.
                Material mat = line.GetComponent<Renderer>().material;
                {
                    Color color = mat.GetColor("_Color");
                    Color target = new Color(albedoTo.r, albedoTo.g, albedoTo.b, color.a);
                    // Each frame moves deltaTime of the way to the target and keeps the alpha; at
                    // 60 fps that is about 1.7% of the gap.
                    mat.SetColor("_Color", Color.Lerp(color, target, Time.deltaTime));
                }
                {
                    Color color = mat.GetColor("_EmissionColor");
                    Color target = new Color(emissionTo.r, emissionTo.g, emissionTo.b, color.a);
                    mat.SetColor("_EmissionColor", Color.Lerp(color, target, Time.deltaTime));
                }
            }
        }
    }
}
