/*
 * Once Start runs, collects every ISavedProgressReader component on this object and its children
 * and registers each one with the progress service that Zenject injects.
 */
using System.Collections.Generic;
using System.Linq;
using Data.Services;
using UnityEngine;
using Zenject;

namespace Infrastructure.Progress
{
    public class ProgressPieceRegistrar : MonoBehaviour
    {
        private List<ISavedProgressReader> _progressPieces;
        private IProgressService _progressService;

        [Inject]
        private void Construct(IProgressService progressService) => _progressService = progressService;
        
        private void Start()
        {
            // GetComponentsInChildren also returns matching components on this GameObject itself.
            _progressPieces = GetComponentsInChildren<ISavedProgressReader>().ToList();
            
            if (_progressPieces.Count > 0)
                _progressPieces.ForEach(_progressService.Register);
        }
    }
}
