using UnityEngine;

/// <summary>
/// Hides the dragged item while it moves and shows it again when the drag ends, whether or not the
/// drop landed.
/// </summary>
public class DragWithIcon : MonoBehaviour, IOnBeginDragHandler, IOnEndDragHandler 
{
	#region IOnBeginDragHandler implementation

	public void OnBeginDrag (tk2dUIDragItem_Custom draggedItemHandler)
	{
		print("On Begin Drag");
		// This can be done in the draggedItemHanlder but i prefere it here
		draggedItemHandler.GetTargetUIItem().gameObject.SetActive(false);
	}

	#endregion

	#region IOnEndDragHandler implementation

	/// <summary>
	/// z is fixed at -2 so the dropped item draws in front of this object.
	/// </summary>
	public void OnEndDragSucceeded (tk2dUIDragItem_Custom draggedItemHandler)
	{
		print("On Drag End - Succeeded");

		// This can be done in the draggedItemHanlder but i prefere it here
		// Only this way you can do class specific stuff when items collide
		draggedItemHandler.GetTargetUIItem().transform.position = new Vector3(transform.position.x,transform.position.y,-2f);
		// The item was hidden in OnBeginDrag, so both end paths must reactivate it or it stays
		// invisible.
		draggedItemHandler.GetTargetUIItem().gameObject.SetActive(true);
	}


	public void OnEndDragFailed (tk2dUIDragItem_Custom draggedItemHandler)
	{
		print("On Drag End - Failed");
		// This can be done in the draggedItemHanlder but i prefere it here
		// Only this way you can do class specific stuff when items fail to collide
		draggedItemHandler.GetTargetUIItem().gameObject.SetActive(true);
	}
	#endregion
}
