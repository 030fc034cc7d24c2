/*
 * Places UI markers on this canvas for enemies and for wave points, keeping each marker inside a
 * margin near the edges. Each frame Update first moves the wave point markers, then grows the
 * arrow pool to one arrow per entry in WavesController.Instanse.Enemies. For each live enemy it
 * converts the world position (the collider centre when there is one) to viewport coordinates and
 * then to an offset from the canvas centre. It clamps that offset to the margin and shows the
 * arrow only when the clamp was hit, that is when the enemy lies outside the margin. Arrow i
 * belongs to Enemies[i] by index and carries that enemy in TestEnemyInUI, so GetEnemyRectTransform
 * can map an enemy back to its arrow.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Outback.TestGamePlay 
{
    public class TestDirectionEnemiesInUI : MonoBehaviour
    {
        [SerializeField] DelayEnemyWavePoint[] m_EnemyWavePoint;
        [SerializeField] GameObject m_arrow;

        /// <summary>
        /// The arrow pool. Index 0 is the m_arrow template itself, and the list only grows, which
        /// keeps arrows[i] aligned with Enemies[i].
        /// </summary>
        List<RectTransform> arrows = new List<RectTransform>();
        RectTransform canvasRect;
        Vector3 ViewportPosition;
        Vector3 position;
        float widht, height;
        float deltaWidht, deltHeight;
        float widhtPoint, heightPoint;
        Camera cam;

        void Start() 
        {
            canvasRect = gameObject.GetComponent<RectTransform>();
            // Half the canvas size after a 5% reduction, the largest centre offset an arrow may
            // take. On a 1000x600 canvas widht = 950*0.5 = 475 and height = 570*0.5 = 285. These
            // limits are computed once, here.
            widht = (canvasRect.rect.width - (canvasRect.rect.width * 0.05f)) * 0.5f;
            height = (canvasRect.rect.height - (canvasRect.rect.height * 0.05f)) * 0.5f;
            arrows.Add(m_arrow.GetComponent<RectTransform>());

            cam = Camera.main;

            // Wave point markers get tighter limits, 45% and 42% of the reduced size. On 1000x600
            // that is 427.5 and 239.4, inside the arrow limits.
            widhtPoint = (canvasRect.rect.width - (canvasRect.rect.width * 0.05f)) * 0.45f;
            heightPoint = (canvasRect.rect.height - (canvasRect.rect.height * 0.05f)) * 0.42f;
        }

        void Update()
        {
            // Wave points are updated even when there are no enemies, because this runs before the
            // early return below.
            if (m_EnemyWavePoint.Length != 0)
            {
                showEnemyWavePoints();
            }

            // With no enemies, calculateArrows hides every arrow (each index is at or beyond a
            // count of zero), and nothing else is done this frame.
            if (WavesController.Instanse.Enemies.Count <= 0) 
            {
                calculateArrows(true);
                return;
            }

            // Grows the pool if needed and switches on each arrow that has a matching enemy. The
            // loop below hides the ones whose enemy sits inside the margin.
            calculateArrows();

            for (int i = 0; i < WavesController.Instanse.Enemies.Count; i++)
            {
                // A destroyed or inactive enemy is skipped, and its arrow keeps the state
                // calculateArrows just gave it.
                if (!WavesController.Instanse.Enemies[i] || !WavesController.Instanse.Enemies[i].gameObject.activeSelf) continue;

                // Re-tagged every frame because the list order can change, and
                // GetEnemyRectTransform relies on this tag.
                arrows[i].GetComponent<TestEnemyInUI>().Enemy = WavesController.Instanse.Enemies[i];

                position = WavesController.Instanse.Enemies[i].transform.position;
                Collider collider = WavesController.Instanse.Enemies[i].GetComponent<Collider>();
                if (collider != null)
                {
                    position = collider.bounds.center;
                }

                // Viewport x and y run 0..1 across the screen. Multiplying by the canvas size and
                // subtracting half gives an offset from the centre. Example on a 1000-wide canvas:
                // x = 1.2 gives 1200 - 500 = 700, which is above 475, so deltaWidht becomes 475.
                ViewportPosition = cam.WorldToViewportPoint(position);
                
                if (ViewportPosition.x * canvasRect.sizeDelta.x - (canvasRect.sizeDelta.x * 0.5f) > widht)
                {
                    deltaWidht = widht;
                }
                else if (ViewportPosition.x * canvasRect.sizeDelta.x - (canvasRect.sizeDelta.x * 0.5f) < -widht)
                {
                    deltaWidht = -widht;
                }
                else
                {
                    deltaWidht = ViewportPosition.x * canvasRect.sizeDelta.x - (canvasRect.sizeDelta.x * 0.5f);
                }
                
                if (ViewportPosition.y * canvasRect.sizeDelta.y - (canvasRect.sizeDelta.y * 0.5f) > height)
                {
                    deltHeight = height;
                }
                else if (ViewportPosition.y * canvasRect.sizeDelta.y - (canvasRect.sizeDelta.y * 0.5f) < -height)
                {
                    deltHeight = -height;
                }
                else
                {
                    deltHeight = ViewportPosition.y * canvasRect.sizeDelta.y - (canvasRect.sizeDelta.y * 0.5f);
                }

                Vector2 WorldObject_ScreenPosition = new Vector2(deltaWidht, deltHeight);

                arrows[i].anchoredPosition = WorldObject_ScreenPosition;

                // Exact equality holds when either axis was clamped to its limit, so only enemies
                // at or past the margin show an arrow.
                if (Mathf.Abs(arrows[i].anchoredPosition.x) == widht || Mathf.Abs(arrows[i].anchoredPosition.y) == height)
                {
                    SetArrow(true, i);
                }
                else
                {
                    SetArrow(false, i);
                }
            }
        }

        /// <summary>
        /// Uses the same centre-offset and clamp as Update but with the tighter point limits.
        /// Markers are moved, not hidden, so they show both on screen and pinned at the edge.
        /// </summary>
        void showEnemyWavePoints()
        {
            for (int i = 0; i < m_EnemyWavePoint.Length; i++)
            {
                if (!m_EnemyWavePoint[i] || !m_EnemyWavePoint[i].gameObject.activeSelf) continue;

                // Uses the point's Position transform, or the collider centre on the wave point
                // object when it has one.
                position = m_EnemyWavePoint[i].Position.position;
                Collider collider = m_EnemyWavePoint[i].GetComponent<Collider>();
                if (collider != null)
                {
                    position = collider.bounds.center;
                }

                ViewportPosition = cam.WorldToViewportPoint(position);

                if (ViewportPosition.x * canvasRect.sizeDelta.x - (canvasRect.sizeDelta.x * 0.5f) > widhtPoint)
                {
                    deltaWidht = widhtPoint;
                }
                else if (ViewportPosition.x * canvasRect.sizeDelta.x - (canvasRect.sizeDelta.x * 0.5f) < -widhtPoint)
                {
                    deltaWidht = -widhtPoint;
                }
                else
                {
                    deltaWidht = ViewportPosition.x * canvasRect.sizeDelta.x - (canvasRect.sizeDelta.x * 0.5f);
                }

                if (ViewportPosition.y * canvasRect.sizeDelta.y - (canvasRect.sizeDelta.y * 0.5f) > heightPoint)
                {
                    deltHeight = heightPoint;
                }
                else if (ViewportPosition.y * canvasRect.sizeDelta.y - (canvasRect.sizeDelta.y * 0.5f) < -heightPoint)
                {
                    deltHeight = -heightPoint;
                }
                else
                {
                    deltHeight = ViewportPosition.y * canvasRect.sizeDelta.y - (canvasRect.sizeDelta.y * 0.5f);
                }

                Vector2 WorldObject_ScreenPosition = new Vector2(deltaWidht, deltHeight);

                m_EnemyWavePoint[i].Point.anchoredPosition = WorldObject_ScreenPosition;
            }
        }

        void SetArrow(bool isActive, int nm)
        {
            arrows[nm].gameObject.SetActive(isActive);
        }

        void calculateArrows(bool isClear = false)
        {
            if (arrows.Count < WavesController.Instanse.Enemies.Count)
            {
                // One arrow for every listed enemy, active or not, so Update finds arrows[i] for each
                // Enemies[i].
                for (int i = arrows.Count; i < WavesController.Instanse.Enemies.Count; i++)
                {
                    // New arrows copy the m_arrow template and are parented to this canvas.
                    // localScale is reset to one because SetParent keeps the world scale by
                    // default.
                    GameObject go = Instantiate(m_arrow, Vector3.zero, Quaternion.identity);
                    go.transform.SetParent(gameObject.transform);
                    go.GetComponent<RectTransform>().localScale = Vector3.one;
                    arrows.Add(go.GetComponent<RectTransform>());
                }
            }

            // An arrow whose index has a matching enemy ends active. One at or beyond
            // Enemies.Count ends hidden.
            for (int i = 0; i < arrows.Count; i++)
            {
                if (isClear)
                {
                    arrows[i].gameObject.SetActive(false);
                }
                arrows[i].gameObject.SetActive(true);
                if (i >= WavesController.Instanse.Enemies.Count)
                {
                    arrows[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Linear search by the enemy tagged during Update. Returns null when no arrow holds it,
        /// and every arrow must carry TestEnemyInUI.
        /// </summary>
        public RectTransform GetEnemyRectTransform(TestEnemy enemy)
        {
            foreach(RectTransform rectTransform in arrows)
            {
                if (rectTransform.GetComponent<TestEnemyInUI>().Enemy == enemy)
                {
                    return rectTransform;
                }
            }
            return null;
        }
    }
}
