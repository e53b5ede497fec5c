// Stand-in for the Unity engine: only the members that the game's scripts, the scene and its frames use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// True for any non-null reference; Unity's operator also gives false for a destroyed
        /// object.
        /// </summary>
        public static implicit operator bool(Object objeto) => objeto is not null;
    }

    public class GameObject : Object
    {
        static readonly List<GameObject> cena = new List<GameObject>();
        readonly List<Component> componentes = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            cena.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => cena.FirstOrDefault(objeto => objeto.activeSelf && objeto.name == name);

        public T GetComponent<T>() where T : Component => componentes.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var componente = new T { gameObject = this };
            foreach (var campo in typeof(T).GetFields().Where(campo => campo.GetValue(componente) == null))
            {
                if (campo.FieldType == typeof(string))
                {
                    campo.SetValue(componente, "");
                }
                else if (campo.FieldType.IsArray)
                {
                    campo.SetValue(componente, Array.CreateInstance(campo.FieldType.GetElementType(), 0));
                }
            }
            componentes.Add(componente);
            // Awake runs here even when the object is inactive; Unity holds Awake back until the
            // object becomes active.
            Chamar(componente, "Awake");
            return componente;
        }

        // Not Unity's: loading an empty scene, and one turn of the engine's loop.
        public static void NovaCena() => cena.Clear();

        public static void RodarFrame()
        {
            var comportamentos = cena.SelectMany(objeto => objeto.componentes).OfType<MonoBehaviour>().ToList();
            foreach (var comportamento in comportamentos.Where(comportamento => !comportamento.iniciado))
            {
                comportamento.iniciado = true;
                Chamar(comportamento, "Start");
            }
            foreach (var comportamento in comportamentos)
            {
                Chamar(comportamento, "Update");
            }
        }

        static void Chamar(Component componente, string metodo)
        {
            componente.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(componente, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        internal bool iniciado;

        /// <summary>
        /// Runs the whole coroutine at once, before returning, without waiting on what it yields;
        /// Unity resumes it across frames.
        /// </summary>
        public void StartCoroutine(IEnumerator rotina)
        {
            while (rotina.MoveNext())
            {
            }
        }

        public static void print(object mensagem) => Debug.Log(mensagem);
    }

    public static class Debug
    {
        public static void Log(object mensagem) => Console.WriteLine(mensagem);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }
}
