// Функции Свода для панели инструментов и уведомлений: каждая вызывает команду рабочего места (Workspace.aspx?method=...)
window.KS = window.KS || {};
KS.Svod = (function () {
    function show(answer) {
        var box = document.getElementById('messages');
        (answer.messages || []).concat(answer.error ? [{ Name: 'Ошибка', Args: [answer.error] }] : []).forEach(function (m) {
            var div = document.createElement('div');
            div.className = 'message';
            div.textContent = m.Name + ' ' + (m.Args || []).map(function (a) { return typeof a === 'object' ? JSON.stringify(a) : a; }).join(' ');
            box.appendChild(div);
            if (m.Type === 5) { location.href = 'Outcast.aspx'; }
        });
        return answer;
    }
    function call(method, args) {
        return fetch('Workspace.aspx?method=' + method, { method: 'POST', credentials: 'same-origin', body: JSON.stringify(args || {}) })
            .then(function (r) { return r.json(); }).then(show);
    }
    return {
        call: call,
        openUserTemplate: function () { return call('OpenUserTemplate'); },
        clearProfile: function () { return call('ClearProfile'); },
        editUserDetails: function () { return call('EditUserDetails'); },
        changePassword: function () { var p = prompt('Новый пароль'); return p ? call('ChangePassword', { password: p }) : null; },
        openOptions: function () { return call('OpenOptions'); },
        setClassicTheme: function () { return call('SetTheme', { name: 'Classic' }).then(function () { location.reload(); }); },
        openSvodMonitor: function () { return call('OpenSvodMonitor'); },
        help: function () { return call('Help', { topic: 'help' }); },
        setupClient: function () { return call('Help', { topic: 'setupClient' }); },
        setupServer: function () { return call('Help', { topic: 'setupServer' }); },
        about: function () { return call('About'); },
        openSocialNews: function () { return call('OpenSocialNews'); },
        openDocsForCheck: function () { return call('DocumentsForCheck'); },
        openPlanningTasks: function () { return call('OpenPlanningTasks'); },
        openUserContactForm: function () { return call('OpenUserContactForm'); },
        showHtmlProtocol: function () { return call('PingSession'); },
        ping: function () { return call('PingSession'); }
    };
})();
