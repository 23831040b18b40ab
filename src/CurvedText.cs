/*
 * Bends a UI text's mesh along an animation curve. For each vertex, it maps the horizontal
 * position across the rect's width onto the curve's time span, then adds the curve value, scaled
 * by curveMultiplier, to the vertex height.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text)), RequireComponent(typeof(RectTransform))]

/*
 * This script enables the text to be curved be an animation curve on a defined axis.
*/
public class CurvedText : BaseMeshEffect 
{
	private RectTransform rectTrans;

	public AnimationCurve curveForText = AnimationCurve.Linear(0.0f,0.0f,1.0f,10.0f);
	public float curveMultiplier = 1.0f;

	protected override void Awake () 
	{
		base.Awake ();
		rectTrans = base.GetComponent<RectTransform> ();        
		OnRectTransformDimensionsChange();
	}

    protected override void OnEnable()
    {
        base.OnEnable();
        rectTrans = base.GetComponent<RectTransform> ();        
        OnRectTransformDimensionsChange();
    }


public override void ModifyMesh ( VertexHelper vh )
	{
		if (!this.IsActive ())
		{
			return;
		}
			
		float _Time = curveForText.keys [curveForText.length - 1].time;

		float modifier;
		modifier =rectTrans.rect.width * 0.5f;

		for (int i = 0; i < vh.currentVertCount; i++) 
		{
			UIVertex _vert = new UIVertex ();
			vh.PopulateUIVertex (ref _vert, i);
			// Example with the default curve and a 200-wide rect: a vertex at x = 0 maps to (0 +
			// 100) / 200 = 0.5, the curve gives 5, and the vertex rises 5 units.
			_vert.position.y += curveForText.Evaluate(_Time * ((_vert.position.x + modifier)/rectTrans.rect.width)) * curveMultiplier;
			vh.SetUIVertex( _vert, i);
		}
	}
}
