/*
 * Lets the player pull a 2D rigidbody toward the cursor. Pressing the attack button while hovering
 * starts a drag. Each physics step then pushes the body toward the cursor, with a force scaled by
 * how far the cursor has moved from the press point and by the body's mass. Releasing the button
 * or leaving the screen rectangle ends the drag.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.View.Controllers;
using Infrastructure.InputService;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Components
{
	public class DraggableRigidbody : ControllerBase
	{
		/// <summary>
		/// In screen pixels, since it is compared against a distance between two mouse positions.
		/// </summary>
		public int MaxDragDistance = 400;
		public bool LoseOnBreakDistance;

		private Rigidbody2D _rigidbody2D;
		private bool _hasCursor;
		private SpriteRenderer _spriteRenderer;
		private bool _dragging;
		private Vector2 _dragStartPos;
		private InputService _inputService;

		[Inject]
		private void Construct(InputService inputService)
		{
			_inputService = inputService;
		}
		
		protected override void OnAwake()
		{
			base.OnAwake();
			_rigidbody2D = GetComponent<Rigidbody2D>();
			_spriteRenderer = GetComponent<SpriteRenderer>();
		}

		public override void Update()
		{
			if (!GameplayConstants.ScreenRect.Contains(_inputService.MousePosition))
				_dragging = false;

			if (_inputService.GetAttackButtonUp)
				_dragging = false;
		}

		private void FixedUpdate()
		{
			if (_hasCursor && _inputService.GetAttackButtonDown)
			{
				_dragStartPos = _inputService.MousePosition;
				_dragging = true;
			}

			if (_inputService.GetAttackButtonUp)
				_dragging = false;

			if (_dragging)
			{
				var distanceFromDragStart = Vector2.Distance(_dragStartPos, _inputService.MousePosition);

				// E.g. a 500-pixel drag with the default 400 either ends the drag or is clamped to
				// 400.
				if (distanceFromDragStart > MaxDragDistance)
				{
					if (LoseOnBreakDistance)
					{
						_dragging = false;
						return;
					}

					distanceFromDragStart = MaxDragDistance;
				}

				// This direction points away from the cursor; the negation on the next line turns
				// it into a pull toward the cursor.
				var force = (transform.position - Camera.main.ScreenToWorldPoint(_inputService.MousePosition)).normalized;

				_rigidbody2D.AddForce(force * -1 * distanceFromDragStart * _rigidbody2D.mass);
			}
		}

		private void OnMouseEnter()
		{
			if (_spriteRenderer != null)
				_spriteRenderer.color = Color.blue;

			_hasCursor = true;
		}

		private void OnMouseExit()
		{
			if (_spriteRenderer != null)
				_spriteRenderer.color = Color.white;

			_hasCursor = false;
		}
	}
}
