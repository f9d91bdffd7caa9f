using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// Draggable control built on a tk2dUIItem: a press starts dead-zone buffering, a drag starts once
/// the pointer moves past DragDeadZone, and release either calls the drop handler under the pointer
/// or returns the item to its origin.
/// </summary>
public class tk2dUIDragItem_Custom : tk2dUIBaseItemControl
{
    public bool SnapToMousePosition;
		public Transform ParentToReturnTo;
		
		// Some games have the dragged item move out of the scene.
		// This container is stores the item while it has been moved out of the scene.
		public Transform DragOutOfSceneContainer; 

		// Amount of distance traveled before the click turns into a drag
		public float DragDeadZone = 0.15f; 
		
		private bool isBtnActive = false;
    private bool _pointerPressed = false;
    private Vector3 _originPosition;
    private IOnBeginDragHandler _onBeginDragHandler;
    private IOnDragHandler _onDragHandler;
    private IOnEndDragHandler _onEndDragHandler;
    private Vector3 offset = Vector3.zero;
		
		// Dead Zone variables
		private bool _isBufferingDeadZone = false;
		// _lastClickLocation is used to measure the distance between the initial position of the click, 
		// and the position of the upcoming drag. This is used to determine
		// if a drag exceeds the size of the drag deadzone, so we know when to start
		// dragging
		private Vector2 _lastClickLocation;
    
    
    // Keeps track of hover state to trigger Enter and Exit Pointer handlers
    private bool _draggableHasExitedHandler = false;
    private GameObject _lastOverUiItem;

    private void OnEnable()
    {
        if (uiItem)
        {
            uiItem.OnDown += ButtonDown;
            uiItem.OnRelease += ButtonRelease;
            // The origin is captured each time the component is enabled, so a failed drop returns
            // to where the item stood at enable time unless SetOriginPosition overrides it.
            _originPosition = transform.position;
            
            // Only filled in when not set in the inspector, so an explicit return parent is kept.
            if( ParentToReturnTo == null ) {
                ParentToReturnTo = transform.parent;
						}
            
            // Handlers are optional and looked up on this same GameObject; any of them may be null
            // and every call site checks.
            _onBeginDragHandler = (IOnBeginDragHandler)GetComponent(typeof(IOnBeginDragHandler));
            _onDragHandler = (IOnDragHandler)GetComponent(typeof(IOnDragHandler));
            _onEndDragHandler = (IOnEndDragHandler)GetComponent(typeof(IOnEndDragHandler));

            
        }
    }

    private void OnDisable()
    {
        if (uiItem)
        {
            uiItem.OnDown -= ButtonDown;
            uiItem.OnRelease -= ButtonRelease;
            _isBufferingDeadZone = false;
        }
        // Unsubscribes from input updates if disabled mid-drag, so UpdateBtnPosition does not keep
        // moving a disabled item.
        if (isBtnActive)
        {
            // Instance__NoCreate is checked so that teardown does not create a new manager just to
            // unsubscribe.
            if (tk2dUIManager.Instance__NoCreate != null)
            {
                tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
            }
            isBtnActive = false;
        }
    }

    private void Update() {
    	if (isBtnActive && _onDragHandler != null)
    	{
            _onDragHandler.OnDrag(this);
    	}
       
			// Distance is measured in world units, since both points come from CalculateNewPos;
			// with the default 0.15 a move of 0.2 units starts the drag.
			if (_isBufferingDeadZone && _pointerPressed) {
				var currentClickLocation = CalculateNewPos();
				var distance = Vector2.Distance(_lastClickLocation, currentClickLocation);
				if(Mathf.Abs(distance) > DragDeadZone)
				{
					_isBufferingDeadZone = false;
					ButtonDownOutsideDeadZone();
				}
			}
			
			// Enter fires once when the item first comes over a target after being away from one;
			// exit fires once, on the last target, when nothing is under it.
			if (isBtnActive) { // Drag is in progress
				
				// Get all items over the Drag-active Item while it is

				RaycastHit[] eventTargetItems = RaycastForHitChildren();
				
				IOnPointerEnterHandler enterHandler = null;
				foreach(RaycastHit eventTargetItem in eventTargetItems) {
					// Only the first hit with an enter handler counts, in the order RaycastAll
					// returns.
					var handler = (IOnPointerEnterHandler)eventTargetItem.collider.gameObject.GetComponent(typeof(IOnPointerEnterHandler));
					
					if (handler != null) {
						_lastOverUiItem = eventTargetItem.collider.gameObject;
						enterHandler = handler;
						break;
            }
				}
    
				if (enterHandler != null && _draggableHasExitedHandler)
				{
					_draggableHasExitedHandler = false;
					enterHandler.OnPointerEnter(this);
        }
        
				if (enterHandler == null && !_draggableHasExitedHandler && _lastOverUiItem != null)
				{
					_draggableHasExitedHandler = true;
					var exitHandler = (IOnPointerExitHandler)_lastOverUiItem.GetComponent(typeof(IOnPointerExitHandler));
					
					if(exitHandler != null) {
						exitHandler.OnPointerExit(this);
        }
        }
        }
    }
        

    private void UpdateBtnPosition()
    {
        transform.position = CalculateNewPos();
    }

    public void ButtonDown()
    {
        _pointerPressed = true;
        
        // Start buffering
        _isBufferingDeadZone = true;
        
        // Recorded before dragging starts, while offset still holds its previous value (zero after
        // a release).
        _lastClickLocation = CalculateNewPos();
        
        RaycastHit[] eventTargetItems = RaycastForHitChildren();
        
        var overItem = false;
        foreach(RaycastHit eventTargetItem in eventTargetItems) {
        		var handler = (IOnPointerExitHandler)eventTargetItem.collider.gameObject.GetComponent(typeof(IOnPointerExitHandler));
        		if (handler != null) {
        			overItem = true;
        			break;
        		}
        }
        
        // If the press is not over any exit-handler target, the first target reached while
        // dragging gets an enter event.
        if (!overItem) {
        	_draggableHasExitedHandler = true;
        }  
    }
    
    // This method is called when the pointer moves beyond the dead zone while
    //  there is still a press active.
    private void ButtonDownOutsideDeadZone()
    {
        // Guards against subscribing UpdateBtnPosition twice.
        if (!isBtnActive)
        {
            tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
        }
		
        isBtnActive = true;
        
        // Need to move the Dragged object out of scene so that it doesn't
        // block other ui elements
        if(DragOutOfSceneContainer != null) {
          transform.parent = DragOutOfSceneContainer;
        } 
        
        if (!SnapToMousePosition)
        {
            // Keeps the grab point under the pointer; CalculateNewPos adds this offset back each
            // frame.
            offset = transform.position - CalculateNewPos();
        }
        
        
        if (_onBeginDragHandler != null)
        {
            _onBeginDragHandler.OnBeginDrag(this);
        }
    }

    public void ButtonRelease()
    {
        _pointerPressed = false;
        // A release inside the dead zone is a click: no drop, no failed drop, and the item stays
        // where it is.
        if (_isBufferingDeadZone) return;
        if (isBtnActive)
        {
            tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
        }
        
        isBtnActive = false;
        // Reset before the raycast below so the ray follows the pointer itself, not the item's
        // grab offset.
        offset = Vector2.zero;
        
        RaycastHit[] eventTargetItems = RaycastForHitChildren();
        
        IOnDropHandler dropHandler = null;
        
        // The first hit with a drop handler wins; items without one are skipped.
        foreach(RaycastHit eventTargetItem in eventTargetItems) {
        		var handler = (IOnDropHandler)eventTargetItem.collider.gameObject.GetComponent(typeof(IOnDropHandler));
        		if (handler != null) {
        			dropHandler = handler;
        			break;
        		}
        }
        
        // Dropping where there is no drop handler sends the item back to its origin and parent.
        if(dropHandler == null) {
          TriggerFailedDropEvent();
        } else {
          if (_onEndDragHandler != null)
          {
             _onEndDragHandler.OnEndDragSucceeded(this);
          }
		
					dropHandler.OnDrop(this);
        }        
        
        
    }

    private Vector3 CalculateNewPos()
    {
        var point = uiItem.Touch.position;
        var cam = tk2dUIManager.Instance.GetUICameraForControl(gameObject);

        // The depth passed is the distance from camera to item, so the point lands on the item's
        // own z plane.
        var pos = cam.ScreenToWorldPoint(new Vector3(point.x, point.y, 
            transform.position.z - cam.transform.position.z));
        pos.z = transform.position.z;
        if (!SnapToMousePosition)
        {
            pos += offset;
        }
        return pos;
    }
	
    private RaycastHit[] RaycastForHitChildren() {
			Camera cam = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
			Vector3 raycastOrigin = new Vector3(
				CalculateNewPos().x, CalculateNewPos().y,
				cam.transform.position.z
			);

			
			RaycastHit[] eventTargetItems = Physics.RaycastAll(raycastOrigin, Vector3.forward, Mathf.Infinity);

			if(eventTargetItems.Count() > 0) {
				// Hits on the dragged item itself are removed so it never counts as its own
				// target.
				return eventTargetItems.Where(q => q.collider.gameObject.GetInstanceID() != this.gameObject.GetInstanceID()).ToArray();
			}
			
			return eventTargetItems;
    }
    
    // Return to origin location, reparent back to original parent
    public void TriggerFailedDropEvent() {
       // Reparenting comes before setting the position, since position is world space and keeps
       // its value across the reparent.
       transform.parent = ParentToReturnTo;
       transform.position = _originPosition;
       
       if (_onEndDragHandler != null)
       {
           _onEndDragHandler.OnEndDragFailed(this);
       }
		
		}
		
		// Use this API to set the origin position of the object used by this dragable item
		public void SetOriginPosition(Vector3 position) {
			_originPosition = position;
		}
		
    public Vector3 GetOriginPosition()
    {
        return _originPosition;
    }
		
		public tk2dUIItem GetTargetUIItem() {
			return uiItem;
		}
}
