/// <summary>
/// Divides the x and y scale of every head and body by efficacy, so efficacy 2 turns (2,2,1) into
/// (1,1,1).
/// </summary>
public class ItemTi : Item {
	protected override void CollectedByPlayer (Isiatama isi)
	{
		isi.ApplyOperationToAllHeadsAndBodies (g => {
			g.transform.localScale = new UnityEngine.Vector3 (
				g.transform.localScale.x / efficacy,
				g.transform.localScale.y / efficacy,
				g.transform.localScale.z);
		});
	}
}
