/*
 * Static event hub for gameplay moments: each static Start/End method raises its matching static
 * event, and the null check means a call with no subscribers does nothing. Fuel, toll and
 * StartTilang/EndTilang raise OnTransactionStart before their own start event and OnTransactionEnd
 * before their own end event, so transaction listeners see one pair around each of these.
 * StartTilang needs the instance saved in Awake to run a coroutine that places a scene object near
 * the bus, waits three seconds, and only then raises OnTilangStart. EndTilang undoes the object
 * and camera changes, and traffic events pass a text string through to subscribers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using SgLib;
using UnityEngine.SceneManagement;
using TMPro;

public class GameManager : MonoBehaviour
{

    public delegate void OnTransactionEventHandler();
    public static event OnTransactionEventHandler OnTransactionStart;
    public static event OnTransactionEventHandler OnTransactionEnd;
    public static event OnTransactionEventHandler OnTollPaymentStart;
    public static event OnTransactionEventHandler OnTollPaymentEnd;

    public delegate void OnTripEventHandler();
    public static event OnTripEventHandler OnTripStart;
    public static event OnTripEventHandler OnTripEnd;

    public delegate void OnTilangEventHandler();
    public static event OnTilangEventHandler OnTilangStart;
    public static event OnTilangEventHandler OnTilangEnd;

    public delegate void OnFuelEventHandler();
    public static event OnFuelEventHandler OnEmptyFuelStart;
    public static event OnFuelEventHandler OnEmptyFuelEnd;

    public delegate void OnTrafficEventHandler(string text);
    public static event OnTrafficEventHandler OnTrafficStuck;
    public static event OnTrafficEventHandler OnTrafficEnd;



    /// <summary>
    /// Set in Awake and dereferenced by StartTilang, so calling StartTilang before any GameManager
    /// has awoken throws; a later Awake replaces the reference.
    /// </summary>
    private static GameManager _Instance;

    void Awake()
    {
        _Instance = this;
    }

    void OnEnable(){
        VeltaRo.AdMobController.HideAds();
    }

    public static bool masukTilangArea = false;
    public static void StartTransaction(){
        if(OnTransactionStart != null){
            OnTransactionStart();
        }
    }
    public static void EndTransaction(){
        if(OnTransactionEnd != null){
            OnTransactionEnd();
        }
    }

    public static void EndTrip()
    {
        if (OnTripEnd != null)
        {
            OnTripEnd();
        }
    }

    public static void StartTrip()
    {
        if (OnTripStart != null)
        {
            OnTripStart();
        }
    }

    public static void StartTilang()
    {
        StartTransaction();
        // The coroutine runs on the saved instance, started by name, so it halts if that object is
        // disabled or destroyed; OnTransactionStart has already fired by this point, but
        // OnTilangStart waits for the delay.
        _Instance.StartCoroutine("TilangProcess");
    }

    IEnumerator TilangProcess(){
        RCC_Camera.ChangeCam(3);

        BusElementAssistant._Instance.supirGO.SetActive(false);
        // Parenting with worldPositionStays false and then setting localPosition puts the object
        // at an offset in the bus's local frame, for example two units to the side and 5.5
        // forward.
        BusElementAssistant._Instance.sceneTilangGO.transform.SetParent(BusElementAssistant._Instance.transform, false);
        BusElementAssistant._Instance.sceneTilangGO.transform.localPosition = new Vector3(-2f, 0, 5.5f);
        // Unparenting keeps the world position, so the object stays at that spot instead of
        // following the bus.
        BusElementAssistant._Instance.sceneTilangGO.transform.SetParent(null);
        BusElementAssistant._Instance.sceneTilangGO.SetActive(true);


        yield return new WaitForSeconds(3f);

        if (OnTilangStart != null)
        {
            OnTilangStart();
        }
    }

    /// <summary>
    /// Nothing here stops TilangProcess, so calling this within the three seconds still lets
    /// OnTilangStart fire afterwards.
    /// </summary>
    public static void EndTilang(){

        BusElementAssistant._Instance.supirGO.SetActive(true);
        BusElementAssistant._Instance.sceneTilangGO.SetActive(false);

        EndTransaction();

        // Returns to the camera index stored on BusElementAssistant, reversing the ChangeCam(3)
        // call made in TilangProcess.
        RCC_Camera.ChangeCam(BusElementAssistant._Instance.camID);

        if (OnTilangEnd != null)
        {
            OnTilangEnd();
        }

    }


    public static void StartEmptyFuel(){
        StartTransaction();

        if (OnEmptyFuelStart != null)
        {
            OnEmptyFuelStart();
        }
    }

    public static void EndEmptyFuel()
    {
        EndTransaction();
        if (OnEmptyFuelEnd != null)
        {
            OnEmptyFuelEnd();
        }
    }

    /// <summary>
    /// The text, empty by default, is passed unchanged to every subscriber.
    /// </summary>
    public static void StartTrafficStuck(string text = ""){
        if (OnTrafficStuck != null)
        {
            OnTrafficStuck(text);
        }
    }

    public static void EndTrafficStuck(string text = "")
    {
        if (OnTrafficEnd != null)
        {
            OnTrafficEnd(text);
        }
    }

    public static void StartTollPayment()
    {
        StartTransaction();
        if(OnTollPaymentStart != null)
        {
            OnTollPaymentStart();
        }
    }

    public static void PaidTollPayment()
    {
        EndTransaction();
        if(OnTollPaymentEnd != null)
        {
            OnTollPaymentEnd();
        }
    }



    public static PassengerWaypoint terminal;

}
