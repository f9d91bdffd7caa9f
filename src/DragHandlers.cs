/// <summary>
/// The drag and drop messages of tk2dUIDragItem_Custom. The begin, drag and end handlers are looked
/// up on the dragged item's own object; the pointer and drop handlers on the objects under it.
/// </summary>
public interface IOnBeginDragHandler
{
	void OnBeginDrag (tk2dUIDragItem_Custom draggedItemHandler);
}

public interface IOnDragHandler
{
	void OnDrag (tk2dUIDragItem_Custom draggedItemHandler);
}

public interface IOnEndDragHandler
{
	void OnEndDragSucceeded (tk2dUIDragItem_Custom draggedItemHandler);
	void OnEndDragFailed (tk2dUIDragItem_Custom draggedItemHandler);
}

public interface IOnPointerEnterHandler
{
	void OnPointerEnter (tk2dUIDragItem_Custom draggedItemHandler);
}

public interface IOnPointerExitHandler
{
	void OnPointerExit (tk2dUIDragItem_Custom draggedItemHandler);
}

public interface IOnDropHandler
{
	void OnDrop (tk2dUIDragItem_Custom draggedItemHandler);
}
