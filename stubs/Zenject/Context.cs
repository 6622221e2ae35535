// Working replacement of Zenject (written from the calls in src/): Context, ProjectContext and SceneContext (install, inject, initialize, tick, dispose).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    public abstract class Context : MonoBehaviour
    {
        private readonly List<MonoInstaller> _installers = new List<MonoInstaller>();

        // The installers run by this context, in order (the inspector list in Unity).
        public List<MonoInstaller> Installers => _installers;

        public DiContainer Container { get; private set; }

        internal MonoKernel Kernel { get; private set; }

        // Builds the container: injects the installers and runs them, resolves the NonLazy bindings, injects the
        // MonoBehaviours found under the given roots, and adds the kernel (which initializes on Start, then ticks).
        internal void RunContext(DiContainer parentContainer, Transform defaultParent, IEnumerable<GameObject> roots)
        {
            if (Container != null)
            {
                throw new ZenjectException("The context '" + name + "' has already been run.");
            }
            DiContainer container = new DiContainer(parentContainer, this, defaultParent);
            Container = container;

            foreach (GameObject root in roots)
            {
                foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    if (!(behaviour is MonoInstaller) && !(behaviour is Context) && !(behaviour is MonoKernel))
                    {
                        container.QueueForInject(behaviour);
                    }
                }
            }
            foreach (MonoInstaller installer in _installers)
            {
                container.Inject(installer);
            }
            foreach (MonoInstaller installer in _installers)
            {
                installer.InstallBindings();
            }
            container.ResolveRoots();

            MonoKernel kernel = gameObject.AddComponent<MonoKernel>();
            kernel.Initializables = Distinct<IInitializable>(container.ResolveAllLocal(typeof(IInitializable)));
            kernel.Tickables = Distinct<ITickable>(container.ResolveAllLocal(typeof(ITickable)));
            kernel.FixedTickables = Distinct<IFixedTickable>(container.ResolveAllLocal(typeof(IFixedTickable)));
            kernel.Disposables = Distinct<IDisposable>(container.ResolveAllLocal(typeof(IDisposable)));
            Kernel = kernel;
        }

        private static List<T> Distinct<T>(List<object> instances)
        {
            List<T> result = new List<T>();
            HashSet<object> seen = new HashSet<object>(ReferenceEqualityComparer.Instance);
            foreach (object instance in instances)
            {
                if (instance != null && seen.Add(instance))
                {
                    result.Add((T)instance);
                }
            }
            return result;
        }
    }

    public class ProjectContext : Context
    {
        private static ProjectContext _instance;

        // Zenject makes the project context on first use; here an empty one if the start program has not installed it.
        public static ProjectContext Instance
        {
            get
            {
                if (_instance == null)
                {
                    Install();
                }
                return _instance;
            }
        }

        // Stand-in entry for the start program: makes the "ProjectContext" object (DontDestroyOnLoad), moves the
        // installers' objects under it, runs the context and calls the IInitializables at once; ticking follows each frame.
        public static ProjectContext Install(params MonoInstaller[] installers)
        {
            if (_instance != null)
            {
                throw new ZenjectException("The project context is already installed.");
            }
            GameObject contextObject = new GameObject("ProjectContext");
            DontDestroyOnLoad(contextObject);
            ProjectContext context = contextObject.AddComponent<ProjectContext>();
            _instance = context;
            foreach (MonoInstaller installer in installers)
            {
                context.Installers.Add(installer);
                Transform root = installer.transform.root;
                if (root != contextObject.transform)
                {
                    root.SetParent(contextObject.transform, false);
                }
            }
            context.RunContext(null, contextObject.transform, new[] { contextObject });
            context.Kernel.Initialize();
            return context;
        }

        private void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }

    public class SceneContext : Context
    {
        // Runs the scene's installers in a container whose parent is the project's and injects the scene's objects;
        // the IInitializables are called at the kernel's Start (after the scene's Awakes, as in Zenject).
        public void Run()
        {
            RunContext(ProjectContext.Instance.Container, null, gameObject.scene.GetRootGameObjects());
        }
    }

    // The hidden behaviour on a context's object: initializes, ticks and disposes the context's objects.
    internal sealed class MonoKernel : MonoBehaviour
    {
        internal List<IInitializable> Initializables = new List<IInitializable>();
        internal List<ITickable> Tickables = new List<ITickable>();
        internal List<IFixedTickable> FixedTickables = new List<IFixedTickable>();
        internal List<IDisposable> Disposables = new List<IDisposable>();
        private bool _initialized;
        private bool _disposed;

        // In binding order, once.
        internal void Initialize()
        {
            if (_initialized)
            {
                return;
            }
            _initialized = true;
            foreach (IInitializable initializable in Initializables)
            {
                initializable.Initialize();
            }
        }

        private void Start()
        {
            Initialize();
        }

        private void Update()
        {
            foreach (ITickable tickable in Tickables)
            {
                tickable.Tick();
            }
        }

        private void FixedUpdate()
        {
            foreach (IFixedTickable tickable in FixedTickables)
            {
                tickable.FixedTick();
            }
        }

        private void OnApplicationQuit()
        {
            DisposeAll();
        }

        private void OnDestroy()
        {
            DisposeAll();
        }

        // In reverse binding order; one failing Dispose does not stop the others.
        private void DisposeAll()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            for (int i = Disposables.Count - 1; i >= 0; i--)
            {
                try
                {
                    Disposables[i].Dispose();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
